using UnityEngine;

public class testalpha : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Fades to 20% alpha on its own material instance at Start.
        GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0.2f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
