/*
 * Shows a shadow object only at quality setting 0, then rescales it from the screen aspect ratio
 * using fixed scale values for a few ratio ranges. Other quality settings hide the shadow and skip
 * the scaling.
 */
using UnityEngine;



public class BlackShadowConfig : MonoBehaviour
{
	public GameObject shadowObj = null;

	// Use this for initialization
    private void Start ()
    {
		if (shadowObj == null)
		{
			return;
		}
		if ((int)ConfigManager.Instance.QualitySetting == 0)
		{
			shadowObj.SetActive(true);
		}
		else 
		{
			shadowObj.SetActive(false);
			return;
		}
        float _width = (float)Screen.width;
        float _height = (float)Screen.height;
        float _ratio = _width / _height;
        // Default y scale; only the ratio range between 1.3 and 1.4 replaces it.
        float maxScaleX = 2139;
        float minScaleY = 0;
        // Ranges are checked in order; a ratio matching none, such as 2.0, keeps the shadow's
        // existing scale.
        if(_ratio > 1.45f && _ratio < 1.55){
            minScaleY = 2415.349f;
        }else if(_ratio > 1.3f && _ratio < 1.4f){
            minScaleY = 2599.089f;
            maxScaleX = 2566.993f;
        }else if(_ratio > 1.7f && _ratio < 1.8f){
            minScaleY = 2848.0f;
        }else if(_ratio > 1.55f && _ratio < 1.65f){
            minScaleY = 2570.0f;
        }else if(_ratio > 1.2f && _ratio < 1.3f){
            minScaleY = 2025.0f;
        }
        
        if (minScaleY == 0)
        {
            return;
        }

        // The x scale gets minScaleY and the y scale gets maxScaleX. For example, a 1024x768
        // screen (ratio 1.333) gives (2599.089, 2566.993, 1).
        Vector3 _vector3 = new Vector3(minScaleY , maxScaleX, 1);

        shadowObj.transform.localScale = _vector3;
	}
}
