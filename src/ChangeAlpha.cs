using UnityEngine;

public class ChangeAlpha : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ChangeAlphe()
    {
        // Accessing .material creates a per-renderer material instance, so only this object fades.
        // The shader must support transparency for alpha to show.
        if (GetComponent<Renderer>() != null)
        {
            // Tint is forced to white, so any original material color is lost after a reset.
            GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0.2f);
        }
    }

    public void ResetAlphe()
    {
        if (GetComponent<Renderer>() != null)
        {
            GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
        }
    }
}
