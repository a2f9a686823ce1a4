/*
 * Sets the localization language and shows one localized test string in a label.
 */
using UnityEngine;
public class RangeIconTester : MonoBehaviour
{
    public UILabel LblTest;

	// Use this for initialization
	void Start ()
    {
        Localization.language = "Strings/English_US";
        LblTest.text = Localization.Get("Test_SpecialCharacter_String");
	}
}
