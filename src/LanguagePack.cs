/*
 * Parses a binary language pack that holds string IDs and, for each language, one translation per
 * ID. Only the selected language's strings are kept, in a static dictionary keyed by ID. Integers
 * are stored big-endian, so every count and length read passes through a byte swap. Create must
 * run before lookups translate anything; until then GetTranslatedString returns the ID itself.
 */
using System.IO;
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public static class LanguagePack {
    private static Dictionary<string, string> StringTranslations; 
    
    private const int MAX_STRING_LETTERS = 1536;
    
    private static int numLanguages = 0;
    private static int currentLanguageID = -1;
    private static byte[] byteBuffer = new byte[MAX_STRING_LETTERS];

    public static string news =
        null;

    public static string newsHeader =
        null;

    public static void Create(MemoryStream langPack, int selectedLanguage) {
        try {
            BinaryReader binaryReader = new BinaryReader(langPack);
            DeserializeLanguagePack(binaryReader, selectedLanguage);
            binaryReader.Close();
            currentLanguageID = selectedLanguage;
        } catch (Exception e) {
            Debug.Log("Error when loading lang pack!");
            Debug.Log(e.StackTrace);
        }
    }

    public static string GetTranslatedString(string stringID) {
        // Both an unloaded pack and a missing key fall back to the ID text. A missing key throws
        // KeyNotFoundException, and the catch below turns it into a log line, so an untranslated
        // string shows its ID.
        if (StringTranslations == null)
            return stringID;
        
        try {
            return StringTranslations[stringID];
        } catch (Exception) {
            Debug.Log("Exception when taking string: " + currentLanguageID + "," + stringID + ",");
            return stringID;
        }
    }

    /// <summary>
    /// Same swap as ReverseInt, over two bytes; the cast back to char in DeSerializeUTF16String
    /// keeps the low 16 bits.
    /// </summary>
    private static int ReverseShort(short val) {
        byte[] bytes = BitConverter.GetBytes(val);
        if (BitConverter.IsLittleEndian) {
            byte b;
            int i = bytes.Length - 1;
            for (int j = 0; j < bytes.Length / 2; j++) {
                b = bytes[j];
                bytes[j] = bytes[i];
                bytes[i] = b;
                i--;
            }
        }
        return BitConverter.ToInt16(bytes, 0);
    }

    /// <summary>
    /// BinaryReader reads little-endian, so on little-endian hosts the bytes are reversed to read
    /// the value as big-endian. For example, bytes 00 00 00 05 first read as 0x05000000 and become
    /// 5.
    /// </summary>
    private static int ReverseInt(int val) {
        byte[] bytes = BitConverter.GetBytes(val);
        if (BitConverter.IsLittleEndian) {
            byte b;
            int i = bytes.Length - 1;
            for (int j = 0; j < bytes.Length / 2; j++) {
                b = bytes[j];
                bytes[j] = bytes[i];
                bytes[i] = b;
                i--;
            }
        }
        return BitConverter.ToInt32(bytes, 0);
    }

    private static string DeSerializeString(BinaryReader dis) {
        // The length prefix counts bytes, and those bytes are decoded as UTF-8.
        int i = ReverseInt(dis.ReadInt32());
        Debug.Log("Length: " + i);
        byteBuffer = dis.ReadBytes(i);
        return UTF8Encoding.UTF8.GetString(byteBuffer, 0, byteBuffer.Length);
    }

    private static string DeSerializeUTF16String(BinaryReader dis) {
        // Here the length counts two-byte big-endian characters, each swapped and appended one at
        // a time.
        int num = ReverseInt(dis.ReadInt32());
        Debug.Log("Length: " + num);
        string result = "";
        for (int i = 0; i < num; i++) {
            result += ((char)ReverseShort(dis.ReadInt16())).ToString();
        }
        return result;
    }

    /// <summary>
    /// Layout: a count of IDs; each ID with an ignored int before and after its UTF-8 text; a
    /// language count. Then, for each language, a skipped header, one UTF-16 string per ID in ID
    /// order, and a counted list of length-prefixed byte blocks that are skipped.
    /// </summary>
    private static void DeserializeLanguagePack(BinaryReader dis, int selectedLanguage) {
        // stringIDs deserialization
        int numStringIDs = ReverseInt(dis.ReadInt32());
        Debug.Log("Number of stringIDs = " + numStringIDs);

        Debug.Log("Deserializing IDs");

        List<string> stringIDs = new List<string>();

        for (int j = 0; j < numStringIDs; j++) {
            dis.ReadInt32();
            string s = DeSerializeString(dis);
            Debug.Log("String: " + s);

            stringIDs.Add(s);
            dis.ReadInt32();
        }

        numLanguages = ReverseInt(dis.ReadInt32());
        Debug.Log("Number of languages = " + numLanguages);

        StringTranslations = new Dictionary<string, string>();
        
        Debug.Log("Deserializing translated strings");

        // Every language must be read through because the stream has no index; strings of
        // unselected languages are skipped by their length. A selectedLanguage outside
        // 0..numLanguages-1 leaves the dictionary empty.
        for (int lang = 0; lang < numLanguages; lang++) {
            int headerLength = ReverseInt(dis.ReadInt32());
            // Skips a per-language header of headerLength two-byte characters.
            dis.ReadBytes(headerLength * 2);

            for (int id = 0; id < numStringIDs; id++) {
                if (selectedLanguage == lang) {
                    string translatedString = DeSerializeUTF16String(dis);
                    Debug.Log("Translated string: " + translatedString);
                    // Dictionary.Add throws on a duplicate ID, which stops loading through
                    // Create's catch.
                    StringTranslations.Add(stringIDs[id], translatedString);
                } else {
                    int stringLength = ReverseInt(dis.ReadInt32());
                    dis.ReadBytes(stringLength * 2);
                }
            }
            int numExtraBlocks = ReverseInt(dis.ReadInt32());
            for (int id = 0; id < numExtraBlocks; id++) {
                int blockLength = ReverseInt(dis.ReadInt32());
                dis.ReadBytes(blockLength);
            }
        }
    }

}
