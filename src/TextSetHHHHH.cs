using UnityEngine;
using UnityEngine.UI;

public class TextSetHHHHH : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Sets the font and size on Start, overriding what the Text had in the scene.
        gameObject.GetComponent<Text>().font = Font.CreateDynamicFontFromOSFont("Arial", 50);

        gameObject.GetComponent<Text>().fontSize = 50;

    }
    // Update is called once per frame
    void Update()
    {

    }
}
