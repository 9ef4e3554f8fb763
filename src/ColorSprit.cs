/*
 * Tints the assigned image once at startup according to the device's system language.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorSprit : MonoBehaviour
{
    public Image image;
    private void Start()
    {
        if (Application.systemLanguage == SystemLanguage.Chinese ||
            Application.systemLanguage == SystemLanguage.ChineseSimplified || 
            Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            // Any Chinese variant gets RGB 90, 44, 44 out of 255 with alpha 1; other languages get
            // opaque black.
            image.color = new Color(90 / 255f, 44 / 255f, 44 / 255f);
        }
        else
        {
            image.color = new Color(0, 0, 0, 1);
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
