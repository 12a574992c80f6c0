// Stand-in for the PlayerPrefsX add-on (written here from its callers, not its code): int arrays
// and colours kept in PlayerPrefs as comma-separated text.
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX {

	public static void SetIntArray (string key, int[] intArray) {
		PlayerPrefs.SetString (key, string.Join (",", intArray));
	}

	/// <summary>Null for a key never saved.</summary>
	public static int[] GetIntArray (string key, int defaultValue, int defaultSize) {
		if (!PlayerPrefs.HasKey (key)) {
			return null;
		}
		string saved = PlayerPrefs.GetString (key);
		return saved == "" ? new int[0] : saved.Split (',').Select (int.Parse).ToArray ();
	}

	public static int[] GetIntArray (string key) {
		return GetIntArray (key, 0, 0) ?? new int[0];
	}

	public static void SetColor (string key, Color color) {
		PlayerPrefs.SetString (key, string.Join (",", new[] { color.r, color.g, color.b, color.a }.Select (f => f.ToString ("R", CultureInfo.InvariantCulture))));
	}

	/// <summary>Black for a key never saved.</summary>
	public static Color GetColor (string key) {
		if (!PlayerPrefs.HasKey (key)) {
			return Color.black;
		}
		float[] c = PlayerPrefs.GetString (key).Split (',').Select (f => float.Parse (f, CultureInfo.InvariantCulture)).ToArray ();
		return new Color (c[0], c[1], c[2], c[3]);
	}
}
