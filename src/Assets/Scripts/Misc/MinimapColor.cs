using UnityEngine;

//updates color based in which camera is active
public class MinimapColor : MonoBehaviour
{
    public Renderer myRenderer; //minimap renderer
    Material origMat; //original material
    Material origMat2;
    Material mat;

    void Awake()
    {
        origMat = myRenderer.material; //save material
        // The renderer must have at least two material slots. Slot 1 is swapped separately from
        // the main material.
        origMat2 = myRenderer.materials[1];
    }
    
void OnWillRenderObject()
{
        // This runs once for each camera rendering the object, so only the camera with this exact
        // name sees the GPS materials.
        if (Camera.current.name == "Camera GPS") //if we are using camera for minimap
        {
            myRenderer.material = GameManager.instance.gpsRoadsMaterial; //set material
            // The array is a copy, so it must be assigned back.
            Material[] gpsMats = myRenderer.sharedMaterials;
            gpsMats[1] = GameManager.instance.gpsGrassMaterial;
            myRenderer.sharedMaterials = gpsMats;
        }
        else
        {
            myRenderer.material = origMat; //reset to original material
            Material[] mats = myRenderer.sharedMaterials;
            mats[1] = origMat2;
            myRenderer.sharedMaterials = mats;
        }
    }
}
