/*
 * Switches a renderer between grayscale and the material it had at init; call init first.
 */
using UnityEngine;

public class MaterialSwitcher : MonoBehaviour {

	public Material grayScaleMaterial;

	protected Renderer rend;
	protected Material ownMaterial;

	public void init(Renderer r){
		rend=r;
		ownMaterial=r.material;
	}

	public void setGrayScale(bool fl){
		rend.material=fl?grayScaleMaterial:ownMaterial;
	}
}
