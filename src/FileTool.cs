/*
 * Saves and loads one value of type T1 as indented UTF-8 JSON through Unity's JsonUtility. The
 * file path is fixed at construction from a directory, a name and an extension (.json unless one
 * is given). Save and Load log failures rather than throw, and Load yields default(T1) when the
 * file is missing or its text fails to parse.
 */
using System;
using System.Runtime;
using System.Text;
using System.IO;
using UnityEngine;



public class FileTool<T1>
{
    string fullPathFile;
    //расширение файла с данными
    [SerializeField]
    string fileFormat = ".json";

    Encoding encoding = Encoding.UTF8;
    public FileTool(string directory, string name)
    {
        fullPathFile = BuildPath(directory, name);
    }
    public FileTool(string directory, string name, string format)
    {
        // Must be set before BuildPath runs, because BuildPath appends fileFormat to the path.
        fileFormat = format;
        fullPathFile = BuildPath(directory, name);
    }
    public void Save(T1 value)
    {
        try
        {
            string fileJson = JsonUtility.ToJson(value, true);
            File.WriteAllText(fullPathFile, fileJson, encoding);
            Debug.Log("Файл успешно сохранен " + fullPathFile);
        }
        catch (Exception ex)
        {
            Debug.LogError("Ошибка создания файла " + ex.ToString());
        }
    }
    public T1 Load()
    {
        if (!File.Exists(fullPathFile))
        {
            Debug.LogError("Файл не найден на диске в расположении - " + fullPathFile);
            return default(T1);
        }
        else
        {
            T1 value;
            // The read sits outside the try, so I/O errors here reach the caller.
            string line = File.ReadAllText(fullPathFile);
            try
            {
                value = JsonUtility.FromJson<T1>(line);
                Debug.Log("Файл успешно загружен " + fullPathFile);
                return value;
            }
            catch
            {
                Debug.Log("not possible parse str: " + line);
            }
            return default(T1);
        }
        
    }
    public void DeleteFile()
    {

        if (!File.Exists(fullPathFile))
        {
            Debug.LogError("Файл не найден");
        }
        else
        {
            File.Delete(fullPathFile);
        }
    }
    string BuildPath(string directory, string name)
    {
        // An empty directory gives a bare relative name: ("", "save") gives save.json, while
        // ("Data", "save") gives Data/save.json.
        return directory == string.Empty ? name + fileFormat : directory + "/" + name + fileFormat;
    }

}
