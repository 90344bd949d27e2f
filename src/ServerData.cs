/*
 * Exchanges data with an HTTP server through Unity's WWW and fills static tables that other
 * classes read. Update checks request flags on Main once per frame and starts one coroutine for
 * each raised flag. The coroutines fill Main's site switches or the Price tables, or post hbData
 * or sStatistics, and then raise completion flags on Main. LoadFileList and LoadHBData are not
 * started from Update. LoadHBData waits for Main.fLoadDelete to clear and then parses the fetched
 * project string into Main's block, element and plate arrays and Roof's point arrays.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Globalization;

// обмен с сервером: данные сайта, прайс-лист, проекты, статистика
public class ServerData : MonoBehaviour
{
    /// <summary>
    /// Each request appends a bare path such as "price" to this, so the value needs its trailing
    /// slash.
    /// </summary>
    public static string urlServer = "http://localhost:8085/";     //  адрес сервера (задает host)
    public static string hbData = string.Empty;                     //  проект в строке (SaveLoad.SaveWWWData)
    public static string sStatistics = string.Empty;
    /// <summary>
    /// Nothing here clears it, so Update starts ReadPrice at most once, even while Main.fReadPrice
    /// stays true.
    /// </summary>
    public static bool fReadPriceBegin = false;                     //  прайс запрошен - повторно Main его не взводит

    void Update()
    {
        // Flags are cleared before their coroutine starts, so each raise gives one request; if
        // several flags are up in the same frame, their requests run at once.
        if (Main.fSiteReadData)
        {
            Main.fSiteReadData = false;
            StartCoroutine(ReadSiteData());
        }
        if (Main.fReadPrice && !fReadPriceBegin)
        {
            fReadPriceBegin = true;
            StartCoroutine(ReadPrice());
        }
        if (Main.fSaveData)
        {
            Main.fSaveData = false;
            StartCoroutine(Send("save", "data", hbData));
        }
        if (Main.fStatistic)
        {
            Main.fStatistic = false;
            StartCoroutine(Send("statistic", "s", sStatistics));
        }
    }

    /// <summary>
    /// Waits a frame at a time while ReadSiteName.txtDir is still a single space, so no request
    /// goes out until it changes.
    /// </summary>
    IEnumerator ReadSiteData()
    {
        //  ждем имя сайта от страницы (ReadSiteName)
        while (ReadSiteName.txtDir == " ")
        {
            yield return null;
        }
        WWWForm form = new WWWForm();
        form.AddField("site", ReadSiteName.txtDir);
        WWW www = new WWW(urlServer + "site", form);
        yield return www;
        // Each switch is a plain substring test on the reply, so "wall=10" also sets fSiteWall;
        // completion is raised whatever the reply holds.
        Main.fSiteFundament = www.text.Contains("fundament=1");
        Main.fSiteWall = www.text.Contains("wall=1");
        Main.fSiteWindow = www.text.Contains("window=1");
        Main.fSiteDoor = www.text.Contains("door=1");
        Main.fSitePlate = www.text.Contains("plate=1");
        Main.fSiteRoof = www.text.Contains("roof=1");
        Main.fSiteReadDataComplete = true;
    }

    //  строки прайса: вид;код;наименование;цена
    IEnumerator ReadPrice()
    {
        WWW www = new WWW(urlServer + "price");
        yield return www;
        foreach (string sLine in www.text.Split('\n'))
        {
            // Trim drops a trailing '\r' from CRLF replies. Example: "wall;3;Name;12.5" puts 12.5
            // into Price.wall[3] and the name into Price.sWall[3], with the price read with a dot
            // in any system culture; lines of other kinds fall through the switch.
            string[] a = sLine.Trim().Split(';');
            if (a.Length < 4 || sLine.StartsWith("#")) continue;
            // A non-numeric code or price throws here and ends the coroutine, so UpdatePrice and
            // fPriceReadComplete are not reached.
            int code = Convert.ToInt32(a[1]);
            float price = Convert.ToSingle(a[3], CultureInfo.InvariantCulture);
            switch (a[0])
            {
                case "wall": Price.wall[code] = price; Price.sWall[code] = a[2]; break;
                case "roof": Price.roof[code] = price; Price.sRoof[code] = a[2]; break;
                case "insulate": Price.insulate[code] = price; Price.sInsulate[code] = a[2]; break;
                case "beton": Price.fundamentBeton[code] = price; Price.fundamentBetonName[code] = a[2]; Price.nFundamentBeton = code; break;
            }
        }
        Price.UpdatePrice();
        Main.fPriceReadComplete = true;
    }

    //  запись проекта (save) или статистики (statistic)
    IEnumerator Send(string sRequest, string sField, string sValue)
    {
        WWWForm form = new WWWForm();
        form.AddField("folder", Main.dirName);
        form.AddField("name", Main.fileName);
        // Every post carries the current folder and file name, plus one value field whose name
        // depends on the request.
        form.AddField(sField, sValue);
        WWW www = new WWW(urlServer + sRequest, form);
        yield return www;
        print(sRequest + ": " + www.text);
    }

    //  список проектов папки Main.dirName
    public IEnumerator LoadFileList()
    {
        WWWForm form = new WWWForm();
        form.AddField("folder", Main.dirName);
        WWW www = new WWW(urlServer + "list", form);
        yield return www;
        // The old list stays until the reply arrives; empty lines, such as the one after a
        // trailing newline, are dropped.
        Main.aFileName.Clear();
        Main.aFileName.AddRange(www.text.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
        Main.fLoadFileListComplete = true;
    }

    //  чтение проекта Main.fileName - обратно SaveLoad.SaveWWWData, блоки/элементы/плиты с 1
    public IEnumerator LoadHBData()
    {
        WWWForm form = new WWWForm();
        form.AddField("folder", Main.dirName);
        form.AddField("name", Main.fileName);
        WWW www = new WWW(urlServer + "load", form);
        yield return www;
        hbData = www.text;
        //  старые объекты должны уйти (LoadHouse)
        while (Main.fLoadDelete)
        {
            yield return null;
        }

        string sPart = string.Empty;
        // Each opening tag increments its counter before use, so the first item lands in slot 1; a
        // value tag met before its opener writes slot 0 (M, tp, W) or is dropped (P, R, S, p).
        Main.num = 0;
        Main.numElement = 0;
        Main.numPlate = 0;
        Roof.numKonekPoint[Roof.numRoof] = 0;
        Roof.numKrajPoint[Roof.numRoof] = 0;
        foreach (string sGroup in hbData.Split(';'))
        {
            //  "P+1,0,3": a[0] - тег, a[1] - значения
            string[] a = sGroup.Split(new char[] { '+' }, 2);
            // Example: "fB+0;M+2;P+1,0,3" gives num 1, aBlockFloor[1] = 0, aBlockType[1] = 2 and
            // aVecBlock[1] = (1,0,3), and num then ends as 2. A group without '+' yields only a
            // tag, so any tag that reads a[1] throws.
            switch (a[0])
            {
                case "fB": sPart = "B"; Main.num++; Main.aBlockFloor[Main.num] = Convert.ToInt32(a[1]); break;
                case "M": Main.aBlockType[Main.num] = Convert.ToInt32(a[1]); break;
                case "fElement": sPart = "E"; Main.numElement++; Main.aElementFloor[Main.numElement] = Convert.ToInt32(a[1]); break;
                case "tp": Main.aElementType[Main.numElement] = Convert.ToInt32(a[1]); break;
                case "W": Main.aElementWall[Main.numElement] = Convert.ToInt32(a[1]); break;
                case "fPl": sPart = "Pl"; Main.numPlate++; Main.aPlateFloor[Main.numPlate] = Convert.ToInt32(a[1]); break;
                case "fRKon": sPart = "Kon"; break;
                case "fRKrj": sPart = "Krj"; break;
                case "RoofM": Menu.typeMaterialRoof = Convert.ToInt32(a[1]); break;
                case "P":
                    if (sPart == "B") Main.aVecBlock[Main.num] = Vec(a[1]);
                    if (sPart == "E") Main.aVecElement[Main.numElement] = Vec(a[1]);
                    if (sPart == "Pl") Main.aVecPlate[Main.numPlate] = Vec(a[1]);
                    break;
                case "R":
                    if (sPart == "B") Main.aVecBlockRotate[Main.num] = Vec(a[1]);
                    if (sPart == "E") Main.aVecElementRotate[Main.numElement] = Vec(a[1]);
                    if (sPart == "Pl") Main.aVecPlateRotate[Main.numPlate] = Vec(a[1]);
                    break;
                case "S":
                    if (sPart == "B") Main.aVecBlockScale[Main.num] = Vec(a[1]);
                    if (sPart == "E") Main.aVecElementScale[Main.numElement] = Vec(a[1]);
                    if (sPart == "Pl") Main.aVecPlateScale[Main.numPlate] = Vec(a[1]);
                    break;
                case "p":
                    // The count is used as the index and grows after the store, so roof points
                    // start at index 0, unlike blocks.
                    if (sPart == "Kon") Roof.vecKonek[Roof.numRoof, Roof.numKonekPoint[Roof.numRoof]++] = Vec(a[1]);
                    if (sPart == "Krj") Roof.vecKraj[Roof.numRoof, Roof.numKrajPoint[Roof.numRoof]++] = Vec(a[1]);
                    break;
            }
        }
        //  счетчики - следующий свободный слот
        Main.num++;
        Main.numElement++;
        Main.numPlate++;
        //  кровля строится заново из прочитанных точек (Roof.CreateRoof, пока идет Main.fLoad)
        Main.fCreateRoof = Roof.numKrajPoint[Roof.numRoof] > 0;
        // fCreateRoof above is set only by Krj points; Kon points alone leave it false.
        Main.fLoadData = true;
    }

    static Vector3 Vec(string s)
    {
        // Expects three comma-separated numbers in invariant culture, so "1,0,3" gives (1,0,3).
        // Fewer parts throw IndexOutOfRangeException, and extra parts are ignored.
        string[] v = s.Split(',');
        return new Vector3(Convert.ToSingle(v[0], CultureInfo.InvariantCulture), Convert.ToSingle(v[1], CultureInfo.InvariantCulture), Convert.ToSingle(v[2], CultureInfo.InvariantCulture));
    }
}
