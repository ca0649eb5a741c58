/*
 * A placement area that puts decorations exactly at its own position.
 */
using UnityEngine;

public class PointPlacement : PlacementArea {

	protected float margin=0.05f;

	protected float ymargin=0.2f;

	public override bool canPlaceDecoration(Vector3 fromv, Vector3 to, float streetMargin, Decoration decorPref, out Vector3 pos){
		pos=Vector3.zero;
		Vector3 ipoint;
		if(getPointOnLine(fromv, to, transform.position, out ipoint)){
			// Fits only if the line's x at this height is farther from the point than half the
			// decoration's width plus streetMargin.
			if(Mathf.Abs(ipoint.x-transform.position.x)>decorPref.getHalfWidth()+streetMargin){
				pos=transform.position;
				return true;
			}
		}
		return false;
	}

	public override bool isFarFrom(Decoration decorPref, Decoration otherD){
		// Far enough when the x gap exceeds both half-widths plus margin, or the y gap exceeds
		// ymargin.
		return Mathf.Abs(transform.position.x-otherD.transform.position.x)>decorPref.getHalfWidth()+margin+otherD.getHalfWidth() ||
			Mathf.Abs(transform.position.y-otherD.transform.position.y)>ymargin;
	}

	public override void spawnDefaultDecoration(Decoration dec){
		spawnDecoration(dec, transform.position, false);
	}
}
