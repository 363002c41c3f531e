/*
 * Gathers the buttons assigned to the public fields into lookup dictionaries keyed by string, one
 * per group. The number group uses "0" to "36" plus "00", the special group uses twelve named
 * keys, and the combo groups use keys ending in "c": 60 for combo2, 15 for combo3, 22 for combo4
 * and 11 for combo6. Start fills every group and then merges them all into allButtons. The getters
 * return these same dictionary instances, so any change a caller makes is seen by every other
 * caller. Before Start has run, each getter returns an empty dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MaskButtons : MonoBehaviour
{

	public Button b00;
	/// <summary>
	/// These references come from the Inspector. Dictionary.Add accepts null values, so a field
	/// left unassigned is still stored under its key, with null as the value.
	/// </summary>
	public Button b0, b1, b2, b3, b4, b5, b6, b7, b8, b9, b10, b11, b12,
	b13, b14, b15, b16, b17, b18, b19, b20,
	b21, b22, b23, b24, b25, b26, b27,
	b28, b29, b30, b31, b32,
	b33, b34, b35, b36, bF12, bS12,
	bT12, bEven, bOdd, bRed, bBlack, b3_36, b2_35, b1_34, b1_18, b19_36,
	b41, b42, b43, b44, b45, b46, b47, b48, b49, b410,
	b411, b412, b413, b414, b415, b416, b417, b418, b419, b420, b421, b422,
	b31c, b32c, b33c, b34c, b35c, b36c, b37c, b38c, b39c, b310c, b311c,
	b312c, b325c, b326c, b327c, b21c, b22c, b23c, b24c, b25c, b26c, b27c, b28c,
	b29c, b210c, b211c, b212c, b213c, b214c, b215c, b216c, b217c, b218c, b219c, b220c, b221c,
	b222c, b223c, b224c, b225c, b226c, b227c, b228c, b229c, b230c, b231c, b232c, b233c, b234c, b235c,
	b236c, b237c, b238c, b239c, b240c, b241c, b242c, b243c, b244c, b245c, b246c, b247c, b248c, b249c,
	b250c, b251c, b252c, b253c, b254c, b255c, b256c, b257c, b258c, b259c, b260c, b61, b62, b63, b64, b65, b66,
	b67, b68, b69, b610, b611;


	/// <summary>
	/// Keys are the number labels as strings. For example, "7" maps to b7 and "00" maps to b00.
	/// </summary>
	private Dictionary<string, Button> numberBtns = new Dictionary<string, Button> (); 
	private Dictionary<string, Button> specialBtns = new Dictionary<string, Button> (); 
	private Dictionary<string, Button> combo2Btns = new Dictionary<string, Button> (); 
	private Dictionary<string, Button> combo3Btns = new Dictionary<string, Button> (); 
	private Dictionary<string, Button> combo4Btns = new Dictionary<string, Button> (); 
	private Dictionary<string, Button> combo6Btns = new Dictionary<string, Button> (); 
	/// <summary>
	/// This is the union of all six groups. It is filled only by AddAllButtons at the end of Start.
	/// </summary>
	private Dictionary<string, Button> allButtons = new Dictionary<string, Button> ();
    /// <summary>
    /// Dictionary.Add throws on a repeated key, and every key within each group below is distinct.
    /// </summary>
    void Start ()
	{
		numberBtns.Add ("0", b0);
		numberBtns.Add ("1", b1);
		numberBtns.Add ("2", b2);
		numberBtns.Add ("3", b3);
		numberBtns.Add ("4", b4);
		numberBtns.Add ("5", b5);
		numberBtns.Add ("6", b6);
		numberBtns.Add ("7", b7);
		numberBtns.Add ("8", b8);
		numberBtns.Add ("9", b9);
		
		numberBtns.Add ("10", b10);
		numberBtns.Add ("11", b11);
		numberBtns.Add ("12", b12);
		numberBtns.Add ("13", b13);
		numberBtns.Add ("14", b14);
		numberBtns.Add ("15", b15);
		numberBtns.Add ("16", b16);
		numberBtns.Add ("17", b17);
		numberBtns.Add ("18", b18);
		numberBtns.Add ("19", b19);
		numberBtns.Add ("20", b20);
		
		numberBtns.Add ("21", b21);
		numberBtns.Add ("22", b22);
		numberBtns.Add ("23", b23);
		numberBtns.Add ("24", b24);
		numberBtns.Add ("25", b25);
		numberBtns.Add ("26", b26);
		numberBtns.Add ("27", b27);

		numberBtns.Add ("28", b28);
		numberBtns.Add ("29", b29);
		numberBtns.Add ("30", b30);
		numberBtns.Add ("31", b31);
		numberBtns.Add ("32", b32);

		
		numberBtns.Add ("33", b33);
		numberBtns.Add ("34", b34);
		numberBtns.Add ("35", b35);
		numberBtns.Add ("36", b36);

		numberBtns.Add ("00", b00);
		
		// The field names and the keys differ in case and form. For example, bF12 is stored under
		// "f12" and b3_36 under "3_36".
		specialBtns.Add ("f12", bF12);
		specialBtns.Add ("s12", bS12);
		specialBtns.Add ("t12", bT12);
		specialBtns.Add ("even", bEven);
		specialBtns.Add ("odd", bOdd);
		specialBtns.Add ("red", bRed);
		specialBtns.Add ("black", bBlack);
		specialBtns.Add ("1_18", b1_18);
		specialBtns.Add ("19_36", b19_36);
		specialBtns.Add ("1_34", b1_34);
		specialBtns.Add ("2_35", b2_35);
		specialBtns.Add ("3_36", b3_36);

		// Here the key carries a "c" suffix that the field name lacks. For example, b41 is stored
		// as "41c". The group covers 41c to 49c and 410c to 422c.
		combo4Btns.Add ("41c", b41);
		combo4Btns.Add ("42c", b42);
		combo4Btns.Add ("43c", b43);
		combo4Btns.Add ("44c", b44);
		combo4Btns.Add ("45c", b45);
		combo4Btns.Add ("46c", b46);
		combo4Btns.Add ("47c", b47);
		combo4Btns.Add ("48c", b48);
		combo4Btns.Add ("49c", b49);
		combo4Btns.Add ("410c", b410);
		combo4Btns.Add ("411c", b411);
		combo4Btns.Add ("412c", b412);
		combo4Btns.Add ("413c", b413);
		combo4Btns.Add ("414c", b414);
		combo4Btns.Add ("415c", b415);
		combo4Btns.Add ("416c", b416);
		combo4Btns.Add ("417c", b417);
		combo4Btns.Add ("418c", b418);
		combo4Btns.Add ("419c", b419);
		combo4Btns.Add ("420c", b420);
		combo4Btns.Add ("421c", b421);
		combo4Btns.Add ("422c", b422);
		
		// This group holds 31c to 39c, 310c to 312c and 325c to 327c, fifteen entries in all.
		combo3Btns.Add ("31c", b31c);
		combo3Btns.Add ("32c", b32c);
		combo3Btns.Add ("33c", b33c);
		combo3Btns.Add ("34c", b34c);
		combo3Btns.Add ("35c", b35c);
		combo3Btns.Add ("36c", b36c);
		combo3Btns.Add ("37c", b37c);
		combo3Btns.Add ("38c", b38c);
		combo3Btns.Add ("39c", b39c);
		combo3Btns.Add ("310c", b310c);
		combo3Btns.Add ("311c", b311c);
		combo3Btns.Add ("312c", b312c);
		combo3Btns.Add ("325c", b325c);
		combo3Btns.Add ("326c", b326c);
		combo3Btns.Add ("327c", b327c);
		
		// This group holds 21c to 29c and 210c to 260c, sixty entries in all.
		combo2Btns.Add ("21c", b21c);
		combo2Btns.Add ("22c", b22c);
		combo2Btns.Add ("23c", b23c);
		combo2Btns.Add ("24c", b24c);
		combo2Btns.Add ("25c", b25c);
		combo2Btns.Add ("26c", b26c);
		combo2Btns.Add ("27c", b27c);
		combo2Btns.Add ("28c", b28c);
		combo2Btns.Add ("29c", b29c);
		combo2Btns.Add ("210c", b210c);
		combo2Btns.Add ("211c", b211c);
		combo2Btns.Add ("212c", b212c);
		combo2Btns.Add ("213c", b213c);
		combo2Btns.Add ("214c", b214c);
		combo2Btns.Add ("215c", b215c);
		combo2Btns.Add ("216c", b216c);
		combo2Btns.Add ("217c", b217c);
		combo2Btns.Add ("218c", b218c);
		combo2Btns.Add ("219c", b219c);
		combo2Btns.Add ("220c", b220c);
		combo2Btns.Add ("221c", b221c);
		combo2Btns.Add ("222c", b222c);
		combo2Btns.Add ("223c", b223c);
		combo2Btns.Add ("224c", b224c);
		combo2Btns.Add ("225c", b225c);
		combo2Btns.Add ("226c", b226c);
		combo2Btns.Add ("227c", b227c);
		combo2Btns.Add ("228c", b228c);
		combo2Btns.Add ("229c", b229c);
		combo2Btns.Add ("230c", b230c);
		combo2Btns.Add ("231c", b231c);
		combo2Btns.Add ("232c", b232c);
		combo2Btns.Add ("233c", b233c);
		combo2Btns.Add ("234c", b234c);
		combo2Btns.Add ("235c", b235c);
		combo2Btns.Add ("236c", b236c);
		combo2Btns.Add ("237c", b237c);
		combo2Btns.Add ("238c", b238c);
		combo2Btns.Add ("239c", b239c);
		combo2Btns.Add ("240c", b240c);
		combo2Btns.Add ("241c", b241c);
		combo2Btns.Add ("242c", b242c);
		combo2Btns.Add ("243c", b243c);
		combo2Btns.Add ("244c", b244c);
		combo2Btns.Add ("245c", b245c);
		combo2Btns.Add ("246c", b246c);
		combo2Btns.Add ("247c", b247c);
		combo2Btns.Add ("248c", b248c);
		combo2Btns.Add ("249c", b249c);
		combo2Btns.Add ("250c", b250c);
		combo2Btns.Add ("251c", b251c);
		combo2Btns.Add ("252c", b252c);
		combo2Btns.Add ("253c", b253c);
		combo2Btns.Add ("254c", b254c);
		combo2Btns.Add ("255c", b255c);
		combo2Btns.Add ("256c", b256c);
		combo2Btns.Add ("257c", b257c);
		combo2Btns.Add ("258c", b258c);
		combo2Btns.Add ("259c", b259c);
		combo2Btns.Add ("260c", b260c);
		// This group holds 61c to 69c plus 610c and 611c, eleven entries in all.
		combo6Btns.Add ("61c", b61);
		combo6Btns.Add ("62c", b62);
		combo6Btns.Add ("63c", b63);
		combo6Btns.Add ("64c", b64);
		combo6Btns.Add ("65c", b65);
		combo6Btns.Add ("66c", b66);
		combo6Btns.Add ("67c", b67);
		combo6Btns.Add ("68c", b68);
		combo6Btns.Add ("69c", b69);
		combo6Btns.Add ("610c", b610);
		combo6Btns.Add ("611c", b611);
		// This call must come after every group is filled, because it copies only the entries
		// present at the moment it runs.
		AddAllButtons ();

		Debug.Log ("Mask buttons initialized");

	}

	public Dictionary<string, Button> GetNumberBtns ()
	{
		return numberBtns;
	}

	public Dictionary<string, Button> GetSpecialBtns ()
	{
		return specialBtns;
	}

	public Dictionary<string, Button> Combo2Btns ()
	{
		return combo2Btns;
	}

	public Dictionary<string, Button> Combo3Btns ()
	{
		return combo3Btns;
	}

	public Dictionary<string, Button> Combo4Btns ()
	{
		return combo4Btns;
	}

	public Dictionary<string, Button> Combo6Btns ()
	{
		return combo6Btns;
	}

	/// <summary>
	/// allButtons holds 158 entries: 38 numbers, 12 specials, 60 + 15 + 22 + 11 combos.
	/// </summary>
	public Dictionary<string, Button> GetAllButtons ()
	{
		return allButtons;
	}

	/// <summary>
	/// The groups are merged in this order. If two groups ever shared a key, the entry from the
	/// earlier group would win. The shown keys start with different characters per combo group, so
	/// none collide.
	/// </summary>
	private void AddAllButtons ()
	{
		AddDictionary (allButtons, numberBtns);
		AddDictionary (allButtons, specialBtns);
		AddDictionary (allButtons, combo2Btns);
		AddDictionary (allButtons, combo3Btns);
		AddDictionary (allButtons, combo4Btns);
		AddDictionary (allButtons, combo6Btns);
	}

	/// <summary>
	/// Checking ContainsKey before Add skips duplicate keys instead of letting Add throw. An
	/// existing entry in result is never replaced.
	/// </summary>
	private void AddDictionary (Dictionary<string, Button> result, Dictionary<string, Button> source)
	{
		foreach (var entry in source) {
			if (!result.ContainsKey (entry.Key)) {
				result.Add (entry.Key, entry.Value);
			}
		}
	}
}
