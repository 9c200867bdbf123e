/*
 * A debug helper that reads from a CSVStreamReader on the same object. Pressing T reads row 1,
 * column 1, which is the second row and second column counting from zero. Pressing A reads the
 * MagicFindWeapons value and row.
 */
using UnityEngine;




public class TestCSV : MonoBehaviour {

    public string testString = string.Empty;

    public string[] testArray;
    public float testfloat;

    void Update () {
        //Test if fields are good
        if (Input.GetKeyDown(KeyCode.T))
        {
            testString = gameObject.GetComponent<CSVStreamReader>().GetValue(1, 1);
        }
        //Test when adding extra spaces
        if (Input.GetKeyDown(KeyCode.A))
        {
            // Returns 0 if no row has that key or its second field does not parse.
            testfloat = gameObject.GetComponent<CSVStreamReader>().GetFloatParamFor("MagicFindWeapons");

            testArray = gameObject.GetComponent<CSVStreamReader>().GetRow("MagicFindWeapons");

        }
    }
}
