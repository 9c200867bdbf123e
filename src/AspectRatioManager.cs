/*
 * Measures the screen's width-to-height ratio once at startup and shows it on the debug label. It
 * then activates the single layout object listed for that ratio and calls SetObjects on its
 * UIMenuContainer. A ratio that is not listed activates nothing.
 */
using System;
using System.Globalization;
using UnityEngine;
public class AspectRatioManager : MonoBehaviour {
	float aspectRatio;

	public UILabel debug;

	public GameObject one, two, three, four, five, six, seven;

	void Start(){
		// Rounding to two decimals is what lets SetUI match strings: 1920×1080 is 1.777… → 1.78
		// (seven), and 1024×768 is 1.333… → 1.33 (one).
		aspectRatio = (float)Math.Round(Screen.width / (float)Screen.height, 2);
		debug.text = aspectRatio.ToString();
		SetUI();
	}

	void SetUI(){
		// Invariant culture keeps a dot as the decimal separator on every locale.
		string _aspect = aspectRatio.ToString (CultureInfo.InvariantCulture);
		switch(_aspect){
		case "1.33":
			one.SetActive(true);
			one.GetComponent<UIMenuContainer>().SetObjects();
			break;
		case "1.5":
			two.SetActive(true);
			two.GetComponent<UIMenuContainer>().SetObjects();
			break;
		case "1.6":
			three.SetActive(true);
			three.GetComponent<UIMenuContainer>().SetObjects();
			break;
		case "1.67":
			four.SetActive(true);
			four.GetComponent<UIMenuContainer>().SetObjects();
			break;
		case "1.7":
		case "1.71":
			five.SetActive(true);
			five.GetComponent<UIMenuContainer>().SetObjects();
			break;
		case "1.77":
			six.SetActive(true);
			six.GetComponent<UIMenuContainer>().SetObjects();
			break;
		case "1.8":
		case "1.78":
		case "1.86":
			seven.SetActive(true);
			seven.GetComponent<UIMenuContainer>().SetObjects();
			break;
		default:
			break;
		}
	}


}
