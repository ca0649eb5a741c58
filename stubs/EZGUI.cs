// Stand-in for EZ GUI, a Unity asset that no registry serves: panels that show and hide at once, sprites
// with a size, and texts.
using UnityEngine;

public class UIPanel : MonoBehaviour {
	// Time.time of the last BringIn.
	public float lastBringIn=-1f;

	public void BringIn(){
		lastBringIn=Time.time;
		gameObject.SetActive(true);
	}

	public void Dismiss(){
		gameObject.SetActive(false);
	}
}

public class PackedSprite : MonoBehaviour {
	public float width, height;

	public void SetSize(float w, float h){
		width=w;
		height=h;
	}
}

public class SpriteText : MonoBehaviour {
	public string Text="";
}
