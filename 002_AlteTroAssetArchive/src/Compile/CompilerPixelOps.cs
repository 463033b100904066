namespace AlteTro.AssetArchive.Compile;

/// <summary>
/// Byte-level pixel operations shared by the compilers. Stateless statics. RGBA pixel
/// buffers carry top-down rows packed 4 bytes per pixel (R, G, B, A).
///
/// <para>Two flavors, one per atlas pixel format: the RGBA32 set and the
/// <c>*Bpp1</c> set for 1-byte-per-pixel planes — identical logic, only the
/// per-pixel byte count changes.</para>
/// </summary>
internal static class CompilerPixelOps
{
    /// <summary>
    /// The canvas is 111×85, with its anchor at (55, 70): the horizontal centre column and 15 rows
    /// above the bottom.
    /// </summary>
    public const int CanvasWidth = 111;
    public const int CanvasHeight = 85;
    public const int CanvasAnchorX = 55;
    public const int CanvasAnchorY = 70;
    /// <summary>Horizontal padding per frame baked into each layer slot (27 px).</summary>
    public const int LayerOffsetPadding = 27;

    /// <summary>
    /// One cell blit from a sheet into a destination frame: a cell bigger than its
    /// destination clips at the destination's edges; uncovered destination pixels
    /// are left untouched.
    /// </summary>
    public static void BlitFromSheet(byte[] sheetRgba, int sheetWidth, int col, int row, int cellW, int cellH,
                                      byte[] dst, int dstW, int dstH, int dstOffsetX, int dstOffsetY)
    {
        // The cell grid is uniform, so cell (col 2, row 1) with 32×48 cells starts at sheet pixel
        // (64, 48).
        int sheetCellX0 = col * cellW;
        int sheetCellY0 = row * cellH;

        for (int cy = 0; cy < cellH; cy++)
        {
            int dstY = dstOffsetY + cy;
            // Rows above the destination are skipped, but the rows below it still copy.
            if (dstY < 0) continue;
            // Rows only grow from here, so once one is past the bottom edge no later row can land
            // inside.
            if (dstY >= dstH) break;

            // Source reads are never clipped. The sheet must fully contain the cell, or the
            // indexing throws.
            int srcRowBase = (sheetCellY0 + cy) * sheetWidth * 4;

            for (int cx = 0; cx < cellW; cx++)
            {
                int dstX = dstOffsetX + cx;
                // Columns left of the destination are skipped the same way rows are, which allows
                // negative offsets.
                if (dstX < 0) continue;
                if (dstX >= dstW) break;

                int srcPix = srcRowBase + (sheetCellX0 + cx) * 4;
                int dstPix = (dstY * dstW + dstX) * 4;

                dst[dstPix + 0] = sheetRgba[srcPix + 0];
                dst[dstPix + 1] = sheetRgba[srcPix + 1];
                dst[dstPix + 2] = sheetRgba[srcPix + 2];
                dst[dstPix + 3] = sheetRgba[srcPix + 3];
            }
        }
    }

    /// <summary>
    /// Places a cell into a <paramref name="canvasW"/>×<paramref name="canvasH"/> canvas as a
    /// TOP-LEFT embed: the cell's pixels keep their own coordinates, anything beyond the canvas
    /// is clipped and the rest of the canvas stays transparent. A cell already canvas-sized is
    /// returned as is.
    /// </summary>
    public static byte[] CropToCanvas(byte[] cell, int cellW, int cellH, int canvasW, int canvasH)
    {
        // A cell of the right size is returned as the same array and not copied, so a caller that
        // mutates the result also mutates the input.
        if (cellW == canvasW && cellH == canvasH) return cell;

        byte[] canvas = new byte[canvasW * canvasH * 4];
        // A cell smaller than the canvas leaves the bottom and right margins as zeroed,
        // transparent bytes.
        int copyH = Math.Min(cellH, canvasH);
        int copyW = Math.Min(cellW, canvasW);
        for (int y = 0; y < copyH; y++)
        {
            int srcRow = y * cellW * 4;
            int dstRow = y * canvasW * 4;
            // Each row is copied by its own stride, since the cell and canvas widths differ.
            cell.AsSpan(srcRow, copyW * 4).CopyTo(canvas.AsSpan(dstRow, copyW * 4));
        }
        return canvas;
    }

    /// <summary>
    /// In-place horizontal mirror of an RGBA8 frame: row by row, swap pixel x with
    /// x′ = width − 1 − x, one component at a time.
    /// </summary>
    public static void MirrorHorizontallyInPlace(byte[] rgba, int width, int height)
    {
        for (int y = 0; y < height; y++)
        {
            int rowBase = y * width * 4;
            // With an odd width the middle column maps to itself, so width/2 swaps cover the whole
            // row. Width 5 gives swaps 0↔4 and 1↔3.
            for (int x = 0; x < width / 2; x++)
            {
                int a = rowBase + x * 4;
                int b = rowBase + (width - 1 - x) * 4;
                (rgba[a], rgba[b]) = (rgba[b], rgba[a]);
                a++;
                b++;
                (rgba[a], rgba[b]) = (rgba[b], rgba[a]);
                a++;
                b++;
                (rgba[a], rgba[b]) = (rgba[b], rgba[a]);
                a++;
                b++;
                (rgba[a], rgba[b]) = (rgba[b], rgba[a]);
            }
        }
    }

    // ---- 1-byte-per-pixel twins of the group above: grid addressing, row clipping and
    // the mirror swap are the same shape — ONLY the per-pixel byte count changes. ----

    /// <summary>
    /// 1-byte-per-pixel twin of <see cref="BlitFromSheet"/>.
    /// </summary>
    public static void BlitFromSheetBpp1(byte[] sheetIndices, int sheetWidth, int col, int row, int cellW, int cellH,
                                          byte[] dst, int dstW, int dstH, int dstOffsetX, int dstOffsetY)
    {
        int sheetCellX0 = col * cellW;
        int sheetCellY0 = row * cellH;

        for (int cy = 0; cy < cellH; cy++)
        {
            int dstY = dstOffsetY + cy;
            if (dstY < 0) continue;
            if (dstY >= dstH) break;

            // The stride is sheetWidth bytes, not sheetWidth×4; this is the only place the twins
            // differ.
            int srcRowBase = (sheetCellY0 + cy) * sheetWidth;

            for (int cx = 0; cx < cellW; cx++)
            {
                int dstX = dstOffsetX + cx;
                if (dstX < 0) continue;
                if (dstX >= dstW) break;

                dst[dstY * dstW + dstX] = sheetIndices[srcRowBase + sheetCellX0 + cx];
            }
        }
    }

    /// <summary>
    /// 1-byte-per-pixel twin of <see cref="MirrorHorizontallyInPlace"/>.
    /// </summary>
    public static void MirrorHorizontallyInPlaceBpp1(byte[] data, int width, int height)
    {
        for (int y = 0; y < height; y++)
        {
            int rowBase = y * width;
            // This is the same odd-width rule as the RGBA mirror: the centre byte stays in place.
            for (int x = 0; x < width / 2; x++)
            {
                int a = rowBase + x;
                int b = rowBase + (width - 1 - x);
                (data[a], data[b]) = (data[b], data[a]);
            }
        }
    }
}
