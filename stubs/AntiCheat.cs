// Small working replacement for the anti-cheat plug-in's obscured types: each value is kept
// XOR-masked in memory, and ObscuredPrefs keeps masked keys and values in PlayerPrefs, apart
// from the plain PlayerPrefs keys of the same names.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    static class Mask
    {
        static readonly System.Random random = new System.Random();
        internal static int NewKey() { return random.Next(1, int.MaxValue); }
    }

    public struct ObscuredInt
    {
        int key, hidden;
        ObscuredInt(int value) { key = Mask.NewKey(); hidden = value ^ key; }
        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt o) { return o.hidden ^ o.key; }
        public static ObscuredInt operator ++(ObscuredInt o) { return new ObscuredInt((int)o + 1); }
        public override string ToString() { return ((int)this).ToString(); }
    }

    public struct ObscuredFloat
    {
        int key, hidden;
        ObscuredFloat(float value) { key = Mask.NewKey(); hidden = BitConverter.SingleToInt32Bits(value) ^ key; }
        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        public static implicit operator float(ObscuredFloat o) { return BitConverter.Int32BitsToSingle(o.hidden ^ o.key); }
        public override string ToString() { return ((float)this).ToString(); }
    }

    public struct ObscuredString
    {
        char key;
        char[] hidden;
        ObscuredString(string value)
        {
            char k = (char)Mask.NewKey();
            key = k;
            hidden = value == null ? null : Array.ConvertAll(value.ToCharArray(), c => (char)(c ^ k));
        }
        public static implicit operator ObscuredString(string value) { return new ObscuredString(value); }
        public static implicit operator string(ObscuredString o)
        {
            char k = o.key;
            return o.hidden == null ? null : new string(Array.ConvertAll(o.hidden, c => (char)(c ^ k)));
        }
        public override string ToString() { return this; }
    }

    public static class ObscuredPrefs
    {
        const string secret = "obscured-prefs";

        static string Code(string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] ^= (byte)secret[i % secret.Length];
            return Convert.ToBase64String(bytes);
        }

        static string Decode(string coded)
        {
            byte[] bytes = Convert.FromBase64String(coded);
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] ^= (byte)secret[i % secret.Length];
            return Encoding.UTF8.GetString(bytes);
        }

        static string Key(string key) { return "~" + Code(key); }

        static void Set(string key, char type, string value) { PlayerPrefs.SetString(Key(key), Code(type + value)); }

        static string Get(string key, char type)
        {
            string stored = PlayerPrefs.GetString(Key(key), null);
            if (stored == null)
                return null;
            string value = Decode(stored);
            return value[0] == type ? value.Substring(1) : null;
        }

        public static bool HasKey(string key) { return PlayerPrefs.HasKey(Key(key)); }
        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, 's', value); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v = Get(key, 'i');
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            string v = Get(key, 'f');
            return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
    }
}
