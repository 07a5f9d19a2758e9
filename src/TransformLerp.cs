/*
 * Each LateUpdate, places this object at LerpFactor of the way from a base point toward an offset
 * taken from the boxer's active fist. The base point is the start position plus the gap between
 * that start and the active fist's rest point. The offset is scaled per axis. When it points in
 * the negative x direction, or positive x for a mirrored object, it is also multiplied by
 * ForwardMultiplier and raised for each fist above MinY.
 */
using UnityEngine;

public class TransformLerp : MonoBehaviour {
    public Transform Target;
    public float LerpFactor;
    public Vector2 MoveMultiplier;
    public float ForwardMultiplier;
    public BoxerController thisBoxer;
    public float MinY;
    public float MaxY;
    public float YMult;

    bool flip;

    Vector2 startPos;
    Vector2 targetOffset;
	Vector2 startOffset;
	
	void Start () {
		startPos = transform.position;
		// A negative world x scale marks a mirrored object, which reverses the x direction that
		// gets the boost.
		flip = transform.lossyScale.x < 0;
	}
	
	void LateUpdate () {
		Target = thisBoxer.LFistDraggable.IsActiveFist ? thisBoxer.LFistDraggable.transform : thisBoxer.RFistDraggable.transform;

		if (thisBoxer.LFistDraggable.IsActiveFist)
		{
			startOffset.Set(startPos.x - thisBoxer.LFistDraggable.RestPoint.position.x, startPos.y - thisBoxer.LFistDraggable.RestPoint.position.y);
		}
		else
		{
			startOffset.Set(startPos.x - thisBoxer.RFistDraggable.RestPoint.position.x, startPos.y - thisBoxer.RFistDraggable.RestPoint.position.y);
		}

		targetOffset.Set(Target.position.x - startPos.x, Target.position.y - startPos.y);
		targetOffset.Set(targetOffset.x * MoveMultiplier.x, targetOffset.y * MoveMultiplier.y);

		startOffset.Set(startOffset.x * MoveMultiplier.x, startOffset.y * MoveMultiplier.y);

		if(!flip)
            {
			if (targetOffset.x < 0.0f)
			{
				targetOffset.Set(targetOffset.x * ForwardMultiplier, targetOffset.y);
				if (thisBoxer.LFistDraggable.transform.position.y > MinY)
				{
					// Each fist above MinY adds min(y - MinY, MaxY) * YMult. Example: y = MinY + 3
					// with MaxY 2 and YMult 0.5 adds 1.
					targetOffset.Set(targetOffset.x, targetOffset.y + Mathf.Min(thisBoxer.LFistDraggable.transform.position.y - MinY, MaxY) * YMult);
				}

				if (thisBoxer.RFistDraggable.transform.position.y > MinY)
				{
					targetOffset.Set(targetOffset.x, targetOffset.y + Mathf.Min(thisBoxer.RFistDraggable.transform.position.y - MinY, MaxY) * YMult);
				}
			}	
		}
		else
		{
			if (targetOffset.x > 0.0f)
			{
				targetOffset.Set(targetOffset.x * ForwardMultiplier, targetOffset.y);
				if (thisBoxer.LFistDraggable.transform.position.y > MinY)
				{
					targetOffset.Set(targetOffset.x, targetOffset.y + Mathf.Min(thisBoxer.LFistDraggable.transform.position.y - MinY, MaxY) * YMult);
				}

				if (thisBoxer.RFistDraggable.transform.position.y > MinY)
				{
					targetOffset.Set(targetOffset.x, targetOffset.y + Mathf.Min(thisBoxer.RFistDraggable.transform.position.y - MinY, MaxY) * YMult);
				}
			}	
		}

		Debug.DrawLine(startPos + startOffset, targetOffset + startPos + startOffset, Color.red);

		// This isn't cumulative smoothing. LerpFactor 0 keeps the base point and 1 applies the
		// full offset.
		transform.position = Vector2.Lerp(startPos + startOffset, targetOffset + startPos + startOffset, LerpFactor);

		
	}
}
