/*
 * Loads a comma-separated config file from StreamingAssets asynchronously and answers lookups by
 * row key or by row and column. Awake starts the download coroutine. On success the text is split
 * into rows, csvReaded is set and OnLoaded fires, so lookups should wait for that event.
 * ExampleUseCsvSR shows that order: subscribe in Awake, then read values in the handler.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.IO;
using UnityEngine;

public class CSVStreamReader : MonoBehaviour
{
    public delegate void FileLoaded();
    
    public event FileLoaded OnLoaded;



    public string[] allRows;
    /// <summary>
    /// When not empty, this path is used in place of the default relative path under
    /// StreamingAssets.
    /// </summary>
    public string externalCSVPath = string.Empty;

    private const string csvPath = @"gamedata/ConfigGame.csv";
    private float param;

    public bool csvReaded = false;
    
    private void Awake()
    {
        SetData();
    }

    IEnumerator GetFile(string path)
    {
        var www = new WWW(Path.Combine(path, externalCSVPath != string.Empty ? externalCSVPath : csvPath));
        yield return www;
        // On a load error OnLoaded is never raised and csvReaded stays false.
        if (www.error != null)
        {
            Debug.LogError("Error attemtping to load '" + csvPath + "':\n" + www.error);
            yield break;
        }

        csvReaded = ReadRows(www.text);
        if (OnLoaded != null)
            OnLoaded();

    }
    public void SetData()
    {
        string path = Application.streamingAssetsPath;
        StartCoroutine(GetFile(path));
    }

    //Reads from .csv file the full rows
    private bool ReadRows(string data)
    {
        try
        {
            // Splits on line feeds and strips carriage returns, so files with either line ending
            // give the same rows; a trailing newline adds a final empty row.
            allRows = data.Split('\n').Select(x => x.Trim('\r')).ToArray();

            return true;
        }
        catch (System.Exception ex)
        {
            Debug.Log("Error while attemtping to read rows" + ex.ToString());
        }
        return false;
    }
    //searches and returns a row given the row first element field
    public string[] GetRow(string firstField)
    {
        // Fields are not trimmed, so a key with surrounding spaces does not match. The first
        // matching row wins.
        foreach (var row in allRows)
        {
            string[] values = row.Split(',');

            if (values[0] == firstField)
            {
                return values;
            }

        }
        return null;
    }

    //returns a specific value from a file, given the row and collumn index, returns string
    public string GetValue(int row, int collumn)
    {
        string value = string.Empty;

        // Row and column are zero-based. Negative indices, out-of-range indices (caught below) and
        // empty fields all return null.
        if (row >= 0 && collumn >= 0)
            try
            {


                var values = allRows[row].Split(',');

                value = values[collumn]; //return the specific value

                if (value != string.Empty)
                    return value;
                else
                    Debug.Log("Null value at line " + row + ", collumn " + collumn + ". Check CSV file!");

            }
            catch (System.Exception ex)
            {
                Debug.Log("Splitting row " + row + " unsucessful! Exception " + ex.ToString());
            }
        return null;
    }

    //get float value from a params file, csv file
    public float GetFloatParamFor(string rowKey, int index = 1)
    {
        var row = GetRow(rowKey);
        bool success = false;

        // The default index of 1 is the first value after the key.
        if (row == null || index < 0 || index >= row.Length)
        {
            Debug.Log("Failed to convert " + rowKey + " !");
            return 0f;
        }

        // Invariant culture keeps the dot as the decimal separator on any device locale, and
        // NumberStyles.Float allows leading and trailing spaces. For example, the row
        // "MagicFindWeapons, 0.5" gives 0.5.
        success = float.TryParse(row[index], NumberStyles.Float, CultureInfo.InvariantCulture, out param);

        if (success)
            return param;
        else
            Debug.Log("Failed to convert " + row[index] + " !");
        return 0f;
    }
}

public class ExampleUseCsvSR : MonoBehaviour
{
    GameObject _data;
    private CSVStreamReader csvStreamReader;

    private float magicFindWeapon;

    private void Awake()
    {
        _data = GameObject.Find("SceneObject");
        csvStreamReader = _data.GetComponent<CSVStreamReader>();
        // The coroutine resumes only after yielding on the download, so a subscription made in any
        // Awake of the same scene is in place before OnLoaded fires.
        csvStreamReader.OnLoaded += csvStreamReader_OnLoaded;
    }

    private void csvStreamReader_OnLoaded()
    {
        if (csvStreamReader.csvReaded)
        {
            magicFindWeapon = csvStreamReader.GetFloatParamFor("MagicFindWeapons");
        }
    }
    
}
