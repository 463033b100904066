/*
 * Counts latency samples in 200 buckets of 50 ms, with the last bucket taking every value from
 * 9950 ms up, and keeps running sums for a population standard deviation. Percentiles return
 * bucket midpoints.
 */
using System;

namespace AlteTro.Client.Core;

/// <summary>A latency histogram: 50 ms buckets over 0..10 s, with <see cref="Median"/> as the shared estimate.</summary>
public sealed class LatencyHistogram
{
    private const int BucketMs = 50;
    private const int BucketCount = 200;

    private readonly long[] _buckets = new long[BucketCount];
    private double _sum;
    private double _sumSq;

    public long Count { get; private set; }

    public void Add(double ms)
    {
        if (ms < 0d) ms = 0d;
        // Truncates toward zero: 123.4 ms lands in bucket 2 (100–150 ms), and 12000 ms clamps to
        // bucket 199.
        int index = (int)(ms / BucketMs);
        if (index >= BucketCount) index = BucketCount - 1;
        _buckets[index]++;
        Count++;
        _sum += ms;
        _sumSq += ms * ms;
    }

    public double StdDev
    {
        get
        {
            if (Count == 0) return 0d;
            double mean = _sum / Count;
            // Mean of squares minus squared mean. Rounding can push this just below zero, hence
            // the clamp.
            double variance = _sumSq / Count - mean * mean;
            return variance <= 0d ? 0d : Math.Sqrt(variance);
        }
    }

    public double Median => Percentile(0.5);
    public double P95 => Percentile(0.95);

    public double Percentile(double p)
    {
        if (Count == 0) return 0d;
        // With Count 10 and p 0.95, the 10th sample is needed; if it sits in bucket 2, the result
        // is 2*50+25 = 125 ms.
        long target = (long)Math.Ceiling(p * Count);
        if (target < 1) target = 1;
        long seen = 0;
        for (int i = 0; i < BucketCount; i++)
        {
            seen += _buckets[i];
            if (seen >= target) return i * BucketMs + BucketMs / 2d;
        }
        return BucketCount * BucketMs - BucketMs / 2d;
    }
}
