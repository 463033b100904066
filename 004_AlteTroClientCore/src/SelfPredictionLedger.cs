/*
 * Keeps a first-in, first-out queue of the client's own walk and turn predictions, each tagged
 * with its request id, plus an anchor: the tile and facing held before the oldest unconfirmed
 * action. Each predict call sets the anchor only while the queue is empty, then appends. A server
 * reply must match the head by id, kind and target. A match pops the head and moves the anchor
 * forward, and any mismatch clears the queue. A rejection of the head, or SnapBack, clears the
 * queue and returns the anchor to restore.
 */
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core;

/// <summary>
/// Guards the client's optimistic self-movement with move reconciliation (FIFO request/response). Client-only.
/// </summary>
internal sealed class SelfPredictionLedger
{
    private readonly record struct PredictedAction(uint RequestId, bool IsWalk, int ToX, int ToY, Direction Facing);

    /// <summary>
    /// Oldest first; index 0 is the action whose reply is expected next.
    /// </summary>
    private readonly List<PredictedAction> _pending = new();
    private int _anchorX;
    private int _anchorY;
    private Direction _anchorFacing;

    public int Count => _pending.Count;

    public void PredictWalk(uint requestId, int curX, int curY, Direction curFacing, int toX, int toY, Direction facing)
    {
        Anchor(curX, curY, curFacing);
        _pending.Add(new PredictedAction(requestId, true, toX, toY, facing));
    }

    public void PredictTurn(uint requestId, int curX, int curY, Direction curFacing, Direction facing)
    {
        Anchor(curX, curY, curFacing);
        // A turn keeps the current tile, so confirmation checks only its facing.
        _pending.Add(new PredictedAction(requestId, false, curX, curY, facing));
    }

    /// <summary>Capture the pre-prediction tile/facing once, at the start of the first outstanding action.</summary>
    private void Anchor(int curX, int curY, Direction curFacing)
    {
        if (_pending.Count != 0)
        {
            return;
        }

        _anchorX = curX;
        _anchorY = curY;
        _anchorFacing = curFacing;
    }

    public bool OnSelfMove(uint inReplyTo, int toX, int toY, Direction facing)
    {
        if (_pending.Count == 0)
        {
            return false;
        }

        PredictedAction a = _pending[0];
        // An inReplyTo of 0 never matches. Example: a pending walk with id 7 to (3,4) and a reply
        // of 7 to (3,4) pops it and moves the anchor to (3,4).
        if (a.IsWalk && inReplyTo != 0 && inReplyTo == a.RequestId && toX == a.ToX && toY == a.ToY)
        {
            _anchorX = a.ToX;
            _anchorY = a.ToY;
            _anchorFacing = facing;
            _pending.RemoveAt(0);
            return true;
        }

        // A mismatch drops every prediction without returning an anchor, and the caller gets
        // false.
        _pending.Clear();
        return false;
    }

    public bool OnSelfTurn(uint inReplyTo, Direction facing)
    {
        if (_pending.Count == 0)
        {
            return false;
        }

        PredictedAction a = _pending[0];
        if (!a.IsWalk && inReplyTo != 0 && inReplyTo == a.RequestId && facing == a.Facing)
        {
            _anchorFacing = facing;
            _pending.RemoveAt(0);
            return true;
        }

        _pending.Clear();
        return false;
    }

    public (int X, int Y, Direction Facing)? OnReject(uint inReplyTo)
    {
        if (_pending.Count == 0)
        {
            return null;
        }

        // Only a rejection of the head request snaps back; any other rejection is ignored.
        if (inReplyTo == 0 || inReplyTo != _pending[0].RequestId)
        {
            return null;
        }

        return SnapBack();
    }

    /// <summary>Unconditional snap to the oldest outstanding request's anchor; clears the queue.</summary>
    public (int X, int Y, Direction Facing)? SnapBack()
    {
        if (_pending.Count == 0)
        {
            return null;
        }

        _pending.Clear();
        // The anchor is left as it is, and the next predict call re-anchors because the queue is
        // now empty.
        return (_anchorX, _anchorY, _anchorFacing);
    }

    public void Discard()
    {
        _pending.Clear();
    }
}
