/*
 * Serializes the house model held in the static arrays of Main, Roof and Menu into two text forms,
 * and reads one of them back. SaveWWWData packs blocks, elements, plates, roof points and the roof
 * material into ServerData.hbData as key+value; tokens, then sets Main.fSaveData. SaveData writes
 * the same kind of data as one key and value per line to data11.hbr. LoadData reads only the
 * blocks and elements from that file back into Main and resets their counters. Every number is
 * written with invariant formatting, so the comma can separate vector components whatever the
 * machine's culture is.
 */
using UnityEngine;
using System;
using System.IO;
using System.Globalization;

public class SaveLoad : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Rebuilds ServerData.hbData from empty on each call. Each record starts with a tag token (fB,
    /// fElement, fPl, fRKon, fRKrj) followed by its fields, and the string ends with a single
    /// RoofM+ token.
    /// </summary>
    public static void SaveWWWData()
    {
        int floor = 0;
        string sBlock = string.Empty;

        ServerData.hbData = string.Empty;
        // Blocks are written from index 0 up to Main.num - 1; removed blocks (zero scale, as slot 0
        // is after a load) are left out of the record.
        for (int i = 0; i < Main.num; i++)
        {
            if (Main.aVecBlockScale[i] == Vector3.zero) continue;
            ServerData.hbData += ("fB+" + Convert.ToString(Main.aBlockFloor[i]) + ";");
            // Invariant formatting keeps '.' as the decimal mark, so a block at (1.5, 0, -2)
            // becomes P+1.5,0,-2; with commas only between the components.
            ServerData.hbData += FormattableString.Invariant($"P+{Main.aVecBlock[i].x},{Main.aVecBlock[i].y},{Main.aVecBlock[i].z};");
            // Blocks write rotation before scale, while elements below write scale before
            // rotation, so a reader must follow each tag's own field order.
            ServerData.hbData += FormattableString.Invariant($"R+{Main.aVecBlockRotate[i].x},{Main.aVecBlockRotate[i].y},{Main.aVecBlockRotate[i].z};");
            ServerData.hbData += FormattableString.Invariant($"S+{Main.aVecBlockScale[i].x},{Main.aVecBlockScale[i].y},{Main.aVecBlockScale[i].z};");
            ServerData.hbData += ("M+" + Main.aBlockType[i] + ";");
        }

        floor = 1;
        // Element and plate slots start at index 1, so slot 0 is never sent. Elements with zero
        // scale are skipped, as blocks are.
        for (int i = 1; i < Main.numElement; i++)
        {
            if (Main.aVecElementScale[i] != Vector3.zero)
            {
                ServerData.hbData += ("fElement+" + Main.aElementFloor[i] + ";");
                ServerData.hbData += ("tp+" + Main.aElementType[i] + ";");
                ServerData.hbData += FormattableString.Invariant($"P+{Main.aVecElement[i].x},{Main.aVecElement[i].y},{Main.aVecElement[i].z};");
                ServerData.hbData += FormattableString.Invariant($"S+{Main.aVecElementScale[i].x},{Main.aVecElementScale[i].y},{Main.aVecElementScale[i].z};");
                ServerData.hbData += FormattableString.Invariant($"R+{Main.aVecElementRotate[i].x},{Main.aVecElementRotate[i].y},{Main.aVecElementRotate[i].z};");
                ServerData.hbData += ("W+" + Main.aElementWall[i] + ";");
                floor++;
            }
        }
        print(" numElement " + ServerData.hbData);

        // Plates have no zero-scale check; every slot from 1 to numPlate - 1 is written.
        for (int i = 1; i < Main.numPlate; i++)
        {
            ServerData.hbData += ("fPl+" + Main.aPlateFloor[i] + ";");
            ServerData.hbData += FormattableString.Invariant($"P+{Main.aVecPlate[i].x},{Main.aVecPlate[i].y},{Main.aVecPlate[i].z};");
            ServerData.hbData += FormattableString.Invariant($"S+{Main.aVecPlateScale[i].x},{Main.aVecPlateScale[i].y},{Main.aVecPlateScale[i].z};");
            ServerData.hbData += FormattableString.Invariant($"R+{Main.aVecPlateRotate[i].x},{Main.aVecPlateRotate[i].y},{Main.aVecPlateRotate[i].z};");
        }

        // Roof indices run from 1 to numRoofMax inclusive. For each roof n, numKonekPoint[n] and
        // numKrajPoint[n] give how many entries of row n of vecKonek and vecKraj are written, each
        // point under its own tag token.
        for (int n = 1; n <= Roof.numRoofMax; n++)
        {
            for (int i = 0; i < Roof.numKonekPoint[n]; i++)
            {
                ServerData.hbData += "fRKon;";
                ServerData.hbData += FormattableString.Invariant($"p+{Roof.vecKonek[n, i].x},{Roof.vecKonek[n, i].y},{Roof.vecKonek[n, i].z};");
            }
            for (int i = 0; i < Roof.numKrajPoint[n]; i++)
            {
                ServerData.hbData += "fRKrj;";
                ServerData.hbData += FormattableString.Invariant($"p+{Roof.vecKraj[n, i].x},{Roof.vecKraj[n, i].y},{Roof.vecKraj[n, i].z};");
                print("numKrajPoint " + Roof.vecKraj[n, i]);
            }
        }
        // The roof material is one value, written once after all roofs.
        ServerData.hbData += ("RoofM+" + Menu.typeMaterialRoof + ";");

        print("SD " + ServerData.hbData);
        // The flag is raised last, once hbData holds the whole record.
        Main.fSaveData = true;
    }

    /// <summary>
    /// Writes the file form that LoadData reads: a tag line followed by a fixed number of field
    /// lines, with a space between key and value. StreamWriter creates or overwrites data11.hbr
    /// relative to the process's working directory.
    /// </summary>
    public static void SaveData()
    {
        String path;
        string sBlock = string.Empty;

        path = "data11.hbr";

        StreamWriter writer = new StreamWriter(path);

        // Removed blocks (zero scale) are left out, as in SaveWWWData.
        for (int i = 0; i < Main.num; i++)
        {
            if (Main.aVecBlockScale[i] == Vector3.zero) continue;
            writer.WriteLine("fB " + Main.aBlockFloor[i]);
            writer.WriteLine(FormattableString.Invariant($"P {Main.aVecBlock[i].x},{Main.aVecBlock[i].y},{Main.aVecBlock[i].z}"));

            // Rotation is not written in the file form. A block record is exactly fB, P, S, M,
            // which is the four-line layout LoadData expects.
            writer.WriteLine(FormattableString.Invariant($"S {Main.aVecBlockScale[i].x},{Main.aVecBlockScale[i].y},{Main.aVecBlockScale[i].z}"));
            writer.WriteLine("M " + Main.aBlockType[i]);
        }

        // Unlike the string form, elements are written here without a zero-scale check and without
        // rotation or wall. The four lines fElement, tp, P, S match what LoadData reads.
        for (int i = 1; i < Main.numElement; i++)
        {
            writer.WriteLine("fElement " + Main.aElementFloor[i]);
            writer.WriteLine("tp " + Main.aElementType[i]);
            writer.WriteLine(FormattableString.Invariant($"P {Main.aVecElement[i].x},{Main.aVecElement[i].y},{Main.aVecElement[i].z}"));
            writer.WriteLine(FormattableString.Invariant($"S {Main.aVecElementScale[i].x},{Main.aVecElementScale[i].y},{Main.aVecElementScale[i].z}"));
        }

        // Roofs and points run over the same ranges as in SaveWWWData.
        for (int n = 1; n <= Roof.numRoofMax; n++)
        {
            for (int i = 0; i < Roof.numKonekPoint[n]; i++)
            {
                writer.WriteLine("fRKon");
                writer.WriteLine(FormattableString.Invariant($"P {Roof.vecKonek[n, i].x},{Roof.vecKonek[n, i].y},{Roof.vecKonek[n, i].z}"));
            }
            for (int i = 0; i < Roof.numKrajPoint[n]; i++)
            {
                // LoadData has no branch for fRKon, fRKrj or their field lines, so on load these
                // lines are read and passed over.
                writer.WriteLine("fRKrj");
                writer.WriteLine(FormattableString.Invariant($"P {Roof.vecKraj[n, i].x},{Roof.vecKraj[n, i].y},{Roof.vecKraj[n, i].z}"));
                writer.WriteLine("nl " + Roof.aPointNearLess[i]);
                writer.WriteLine("nm " + Roof.aPointNearMore[i]);
                writer.WriteLine("nk " + Roof.aPointNearKonek[i]);
            }
        }

        writer.Close();
    }

    /// <summary>
    /// Replaces the blocks and elements in Main with those from data11.hbr; plates and roof points
    /// are not read.
    /// </summary>
    public static void LoadData()
    {
        string s;
        // Splitting on both comma and space turns "P 1.5,0,-2" into ["P","1.5","0","-2"], so
        // Pos[1..3] are the vector components and Pos[1] is the value on a key line.
        char[] delimiterChars = { ',', ' ' };

        Debug.Log("LoadData ");

        // Only IOException is caught and reported, and a missing file counts as one; the model is
        // then left as it was. A malformed number makes Convert throw out of this method, and the
        // using closes the file.
        try
        {
            FileStream fileStream = new FileStream("data11.hbr", FileMode.Open);
            using StreamReader reader = new StreamReader(fileStream);
            // The counters are reset only once the file is open. Loaded blocks fill from index 1.
            Main.num = 1;
            Main.numElement = 1;

            while (!reader.EndOfStream)
            {
                s = reader.ReadLine();
                print("_" + s);
                string[] Pos = s.Split(delimiterChars);

                // A block record takes this line and the next three, read by position without
                // checking their keys. If the file is cut short, ReadLine returns null and the
                // following Split throws.
                if (Pos[0] == "fB")
                {
                    Main.aBlockFloor[Main.num] = Convert.ToInt16(Pos[1]);
                    s = reader.ReadLine();
                    Pos = s.Split(delimiterChars);
                    Main.aVecBlock[Main.num] = new Vector3(Convert.ToSingle(Pos[1], CultureInfo.InvariantCulture), Convert.ToSingle(Pos[2], CultureInfo.InvariantCulture), Convert.ToSingle(Pos[3], CultureInfo.InvariantCulture));
                    s = reader.ReadLine();
                    Pos = s.Split(delimiterChars);
                    // Rotation is not in the file, so aVecBlockRotate is left unchanged for each
                    // loaded slot.
                    Main.aVecBlockScale[Main.num] = new Vector3(Convert.ToSingle(Pos[1], CultureInfo.InvariantCulture), Convert.ToSingle(Pos[2], CultureInfo.InvariantCulture), Convert.ToSingle(Pos[3], CultureInfo.InvariantCulture));
                    s = reader.ReadLine();
                    Pos = s.Split(delimiterChars);
                    Main.aBlockType[Main.num] = Convert.ToInt16(Pos[1]);
                    print(Main.num + "Main.aBlockType" + Main.aBlockType[Main.num]);
                    // For example, two fB records fill slots 1 and 2 and leave num at 3, one past
                    // the last loaded block.
                    Main.num++;
                }
                // Tested after the fB branch, Pos then holds the M line, whose first token is M,
                // so one line never starts both kinds of record.
                if (Pos[0] == "fElement")
                {
                    Main.aElementFloor[Main.numElement] = Convert.ToInt16(Pos[1]);
                    s = reader.ReadLine();
                    Main.aElementType[Main.numElement] = Convert.ToInt16(s.Split(delimiterChars)[1]);
                    s = reader.ReadLine();
                    Pos = s.Split(delimiterChars);
                    Main.aVecElement[Main.numElement] = new Vector3(Convert.ToSingle(Pos[1], CultureInfo.InvariantCulture), Convert.ToSingle(Pos[2], CultureInfo.InvariantCulture), Convert.ToSingle(Pos[3], CultureInfo.InvariantCulture));
                    s = reader.ReadLine();
                    Pos = s.Split(delimiterChars);
                    Main.aVecElementScale[Main.numElement] = new Vector3(Convert.ToSingle(Pos[1], CultureInfo.InvariantCulture), Convert.ToSingle(Pos[2], CultureInfo.InvariantCulture), Convert.ToSingle(Pos[3], CultureInfo.InvariantCulture));
                    // numElement counts the same way and ends one past the last slot filled.
                    Main.numElement++;
                }
            }
            // Closing the reader also closes fileStream, which the reader wraps.
            reader.Close();

            // Debug trace of each loaded block's position and scale, from slot 1 up to num - 1.
            for (int i = 1; i < Main.num; i++)
            {
                print("num: " + Main.num + " i: " + i + "Lpos " + Main.aVecBlock[i] + " Lscale " + Main.aVecBlockScale[i]);
            }
        }
        catch (IOException e)
        {
            Debug.Log("LoadData: " + e.Message);
        }
    }
}
