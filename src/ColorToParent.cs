/*
 * Each frame copies the colour of the Image found by GetComponentInParent, which searches this
 * object first, onto this object's Image and Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorToParent : MonoBehaviour
{
    void Start()
    {
        
    }
    
    void Update()
    {
        if (GetComponent<Image>())
        {
            GetComponent<Image>().color = GetComponentInParent<Image>().color;
        }
        if(GetComponent<Text>())
        {
            GetComponent<Text>().color = GetComponentInParent<Image>().color;
        }
    }
}
