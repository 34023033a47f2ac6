/*
 * The C key toggles all post-processing together: noise and vignette on the main camera, the
 * highlight and scanline objects, and bloom, fisheye and color curves on the output camera.
 */
using UnityEngine;

/// <summary>
/// Runs in the editor too, so the effects follow Enabled while the scene is edited.
/// </summary>
[ExecuteInEditMode]
public class PostProcessage : MonoBehaviour {

	public Camera MainCamera;
	public Camera OutputCamera;
	public GameObject Highlight;
	public GameObject Scanlines;
	public bool Enabled = true;

	void Update () {

		if (Input.GetKeyDown(KeyCode.C)) {
			Enabled = !Enabled;
		}

		MainCamera.GetComponent<UnityStandardAssets.ImageEffects.NoiseAndGrain>().enabled = Enabled;

		MainCamera.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>().enabled = Enabled;

		Highlight.SetActive(Enabled);
		Scanlines.SetActive(Enabled);

		OutputCamera.GetComponent<UnityStandardAssets.ImageEffects.Bloom>().enabled = Enabled;
		OutputCamera.GetComponent<UnityStandardAssets.ImageEffects.Fisheye>().enabled = Enabled;
		OutputCamera.GetComponent<UnityStandardAssets.ImageEffects.ColorCorrectionCurves>().enabled = Enabled;
	}

}
