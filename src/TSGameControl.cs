/*
 * Runs one betting table of a timed wheel game, driven each frame by the integer value of
 * mt.myCoolTimer. Between timer values 11 and 54 the player places chips on twelve slots. The
 * chips collect in the holdingN fields, ConfirmBet copies them into c_holdingN, and when the timer
 * reads 10 the confirmed stakes go to the server through ins.SendBetValue. Above 54 the wheel
 * spins toward the angle stored in PlayerPrefs. At 54 the round resets: ResultDisplay applies the
 * result from PlayerPrefs, and Start() is called again to reload points and clear the per-round
 * flags. PlayerPrefs is the shared state between this class and the server coroutines, holding
 * points, winnings, result and angles as strings.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Collections.Generic;

public class TSGameControl : MonoBehaviour
{
	/// <summary>
	/// Coroutine handles are kept so the next start can first stop the instance still running.
	/// </summary>
	Coroutine c1, loginCheckCoroutine, c3, gameDetailsCoroutine, lastResultsCoroutine, c6, c7, takeWinningsCoroutine;
	[HideInInspector]
	public int betOnNum0;
	[HideInInspector]
	public int betValue0;
	[HideInInspector]
	public int betOnNum1;
	[HideInInspector]
	public int betValue1;
	[HideInInspector]
	public int betOnNum2;
	[HideInInspector]
	public int betValue2;
	[HideInInspector]
	public int betOnNum3;
	[HideInInspector]
	public int betValue3;
	[HideInInspector]
	public int betOnNum4;
	[HideInInspector]
	public int betValue4;
	[HideInInspector]
	public int betOnNum5;
	[HideInInspector]
	public int betValue5;
	[HideInInspector]
	public int betOnNum6;
	[HideInInspector]
	public int betValue6;
	[HideInInspector]
	public int betOnNum7;
	[HideInInspector]
	public int betValue7;
	[HideInInspector]
	public int betOnNum8;
	[HideInInspector]
	public int betValue8;
	[HideInInspector]
	public int betOnNum9;
	[HideInInspector]
	public int betValue9;
	[HideInInspector]
	public int betOnNum10;
	[HideInInspector]
	public int betValue10;
	[HideInInspector]
	public int betOnNum11;
	[HideInInspector]
	public int betValue11;
	[HideInInspector]
	public int happen = 1;
	/// <summary>
	/// Gate for the once-per-round fetch at timer 1. It is cleared once the fetch starts and set
	/// back to 1 by Start().
	/// </summary>
	[HideInInspector]
	public int GotRes = 1;

	[HideInInspector]
	public int AmountBetLoader = 1;
	/// <summary>
	/// Outcome of the last SendBetValue callback, read only for the message shown during the spin.
	/// It starts true, so "accepted" shows until a callback says otherwise.
	/// </summary>
	bool betAccepted = true;

	public string u_name;
	public ResultBlinkTS bts;
	public double c_balance;
	public double c_scoreD;
	/// <summary>
	/// Limits SendBetValue to one call per round while the timer reads 10. Start() resets it.
	/// </summary>
	public int happen1;
	public double admin_per;
	/// <summary>
	/// Set to 1 by NetCheck once a bet is confirmed. It blocks a second confirm, the keyboard
	/// shortcuts, re-enabling the buttons and ExitGame until Start() sets it back to 0.
	/// </summary>
	public int betOkValue;
	public int takeValue;
	/// <summary>
	/// Makes the login check run once per round-robin second. It is cleared one second later.
	/// </summary>
	public int count;
	/// <summary>
	/// Makes the forced NetCheck at timer 10 run once per round. Start() resets it.
	/// </summary>
	public int count1;
	public string Bal;
	/// <summary>
	/// Player points as a number, loaded from "points" by Start(). The score shown is bal minus the
	/// pending stake sum.
	/// </summary>
	public double bal;
	public string Win;
	/// <summary>
	/// Unclaimed winnings, reread from "winnerTS" on every Update. Confirming and slot buttons
	/// require it to be 0.
	/// </summary>
	public double win;
	/// <summary>
	/// 0 lets the betting window start UpdateOnline once. It is cleared at timer 10 and also set by
	/// a successful take.
	/// </summary>
	public int onlineUpd;
	public float BallAngle;
	public float WheelAngle;
	public int WheelResult;
	public UpdateDB_TS ins;
	public TSLast10Data l10d;
	public PlayerPrefs_TS preP;

	public InputField balanceD, TStimerDisplay, MessageDisplay, scoreD, winnerD;

	public double newWinner;
	/// <summary>
	/// Sum of the twelve pending holdings, recomputed on every Update.
	/// </summary>
	public double balance;

	public myTimer mt;
	public SpriteRenderer sr1;
	public MeshRenderer mr;
	public Button ClearBetBtn, BetOkBtn, TakeBtn, PreBetBtn;
	public string BetOn0, BetOn1, BetOn2, BetOn3, BetOn4, BetOn5, BetOn6, BetOn7, BetOn8, BetOn9, BetOn10, BetOn11;
	/// <summary>
	/// Pending stake per slot 0–11, not yet confirmed.
	/// </summary>
	private int holding0, holding1, holding2, holding3, holding4, holding5, holding6, holding7, holding8, holding9, holding10, holding11;
	[HideInInspector]
	public int prev_b0, prev_b1, prev_b2, prev_b3, prev_b4, prev_b5, prev_b6, prev_b7, prev_b8, prev_b9, prev_b10, prev_b11, prev_total;

	[HideInInspector]
	public int c_holding0, c_holding1, c_holding2, c_holding3, c_holding4, c_holding5, c_holding6, c_holding7, c_holding8, c_holding9, c_holding10, c_holding11;

	public Button b0, b1, b2, b3, b4, b5, b6, b7, b8, b9, b10, b11;
	public Sprite ab0, ab1, ab2, ab3, ab4, ab5, ab6, ab7, ab8, ab9, ab10, ab11, aclear, abet, atake;
	public Sprite db0, db1, db2, db3, db4, db5, db6, db7, db8, db9, db10, db11, dclear, dbet, dtake;
	public Button buttonChip1, buttonChip5, buttonChip10, buttonChip50, buttonChip100, buttonChip500, buttonChip1000, buttonChip5000;
	public Sprite dchips1, dchips5, dchips10, dchips50, dchips100, dchips500, dchips1000, dchips5000;
	public Sprite achips1, achips5, achips10, achips50, achips100, achips500, achips1000, achips5000;
	public InputField on0, on1, on2, on3, on4, on5, on6, on7, on8, on9, on10, on11;
	public CheckNetworkTS checkNetwork;
	public List<AnimationCurve> animationCurves;
	/// <summary>
	/// compareLT is set by the round reset and consumed at timer 52, so that comparison runs once
	/// per round.
	/// </summary>
	private bool spinning, compareLT;

	public void Awake()
	{
		// Restores the ball and wheel angles saved under "b_a_ts" and "w_a_ts". Both keys must
		// hold parseable numbers or Awake throws. The ball keeps a fixed small x/z tilt.
		mr.transform.rotation = Quaternion.Euler(-1.616f, float.Parse(PlayerPrefs.GetString("b_a_ts")), -2.58f);
		sr1.transform.rotation = Quaternion.Euler(0f, 0f, float.Parse(PlayerPrefs.GetString("w_a_ts")));
		u_name = PersistanceManagerScript.Instance.user_session;
	}

	/// <summary>
	/// Resets every slot button to its default sprite. Callers then highlight the active slots
	/// again through CheckBtn or their own override.
	/// </summary>
	public void DefaultBtns()
	{
		b0.GetComponent<Image>().overrideSprite = db0;
		b1.GetComponent<Image>().overrideSprite = db1;
		b2.GetComponent<Image>().overrideSprite = db2;
		b3.GetComponent<Image>().overrideSprite = db3;
		b4.GetComponent<Image>().overrideSprite = db4;
		b5.GetComponent<Image>().overrideSprite = db5;
		b6.GetComponent<Image>().overrideSprite = db6;
		b7.GetComponent<Image>().overrideSprite = db7;
		b8.GetComponent<Image>().overrideSprite = db8;
		b9.GetComponent<Image>().overrideSprite = db9;
		b10.GetComponent<Image>().overrideSprite = db10;
		b11.GetComponent<Image>().overrideSprite = db11;
	}

	/// <summary>
	/// Unity calls this once, and the round reset at timer 54 calls it again. It reloads points and
	/// winnings, re-enables the controls and zeroes the per-round flags and pending holdings. It
	/// leaves c_holdingN and prev_bN alone, so the rebet snapshot survives the reset.
	/// </summary>
	public void Start()
	{
		Bal = PlayerPrefs.GetString("points");
		bal = double.Parse(Bal);

		scoreD.text = bal.ToString();
		Win = PlayerPrefs.GetString("winnerTS");

		win = double.Parse(Win);

		winnerD.text = win.ToString();
		ChipsOn();
		bts.enabled = true;

		BetOkBtn.interactable = true;
		TakeBtn.interactable = true;
		ClearBetBtn.interactable = true;
		PreBetBtn.interactable = true;
		happen1 = 0;
		betOkValue = 0;
		takeValue = 0;
		GotRes = 1;
		count1 = 0;

		holding0 = 0; holding1 = 0; holding2 = 0; holding3 = 0; holding4 = 0; holding5 = 0;
		holding6 = 0; holding7 = 0; holding8 = 0; holding9 = 0; holding10 = 0; holding11 = 0;
	}
	/// <summary>
	/// Snapshots the confirmed stakes. For example, 10 on slot 3 and 50 on slot 7 give prev_total
	/// 60.
	/// </summary>
	public void PrevBetLoad()
	{
		prev_b0 = c_holding0;
		prev_b1 = c_holding1;
		prev_b2 = c_holding2;
		prev_b3 = c_holding3;
		prev_b4 = c_holding4;
		prev_b5 = c_holding5;
		prev_b6 = c_holding6;
		prev_b7 = c_holding7;
		prev_b8 = c_holding8;
		prev_b9 = c_holding9;
		prev_b10 = c_holding10;
		prev_b11 = c_holding11;

		prev_total = prev_b0 + prev_b1 + prev_b2 + prev_b3 + prev_b4 + prev_b5 + prev_b6 + prev_b7 + prev_b8 + prev_b9 + prev_b10 + prev_b11;
	}
	public void PrevBet()
	{
		DefaultBtns();
		bts.enabled = false;
		// All or nothing: the snapshot is restored only if its total fits in the shown score. With
		// prev_total 60 and a score of 40, nothing changes and no message is shown.
		if (prev_total <= double.Parse(scoreD.text))
		{
			holding0 = prev_b0;
			on0.text = prev_b0.ToString();
			holding1 = prev_b1;
			on1.text = prev_b1.ToString();
			holding2 = prev_b2;
			on2.text = prev_b2.ToString();
			holding3 = prev_b3;
			on3.text = prev_b3.ToString();
			holding4 = prev_b4;
			on4.text = prev_b4.ToString();
			holding5 = prev_b5;
			on5.text = prev_b5.ToString();
			holding6 = prev_b6;
			on6.text = prev_b6.ToString();
			holding7 = prev_b7;
			on7.text = prev_b7.ToString();
			holding8 = prev_b8;
			on8.text = prev_b8.ToString();
			holding9 = prev_b9;
			on9.text = prev_b9.ToString();
			holding10 = prev_b10;
			on10.text = prev_b10.ToString();
			holding11 = prev_b11;
			on11.text = prev_b11.ToString();
		}
	}

	/// <summary>
	/// Called by ResultDisplay only after a confirmed round. Zeroing the confirmed stakes makes
	/// c_balance 0 on the next Update, so the next round starts as a demo until a new confirm.
	/// </summary>
	void clearNewWinner()
	{
		c_scoreD = 0; c_balance = 0;
		betValue0 = 0;
		betValue1 = 0;
		betValue2 = 0;
		betValue3 = 0;
		betValue4 = 0;
		betValue5 = 0;
		betValue6 = 0;
		betValue7 = 0;
		betValue8 = 0;
		betValue9 = 0;
		betValue10 = 0;
		betValue11 = 0;
		c_holding0 = 0; c_holding1 = 0; c_holding2 = 0; c_holding3 = 0; c_holding4 = 0; c_holding5 = 0;
		c_holding6 = 0; c_holding7 = 0; c_holding8 = 0; c_holding9 = 0; c_holding10 = 0; c_holding11 = 0;
	}

	/// <summary>
	/// Chip-size setters, used by the chip buttons and by the arrow-key handling in Update.
	/// </summary>
	public void chips1()
	{
		AmountBetLoader = 1;
		Debug.Log(AmountBetLoader);
	}
	public void chips5()
	{
		AmountBetLoader = 5;
		Debug.Log(AmountBetLoader);
	}
	public void chips10()
	{
		AmountBetLoader = 10;
		Debug.Log(AmountBetLoader);
	}
	public void chips50()
	{
		AmountBetLoader = 50;
		Debug.Log(AmountBetLoader);
	}
	public void chips100()
	{
		AmountBetLoader = 100;
		Debug.Log(AmountBetLoader);
	}
	public void chips500()
	{
		AmountBetLoader = 500;
		Debug.Log(AmountBetLoader);
	}
	public void chips1000()
	{
		AmountBetLoader = 1000;
		Debug.Log(AmountBetLoader);
	}
	public void chips5000()
	{
		AmountBetLoader = 5000;
		Debug.Log(AmountBetLoader);
	}
	public void NumButtonOff()
	{
		b0.interactable = false;
		b1.interactable = false;
		b2.interactable = false;
		b3.interactable = false;
		b4.interactable = false;
		b5.interactable = false;
		b6.interactable = false;
		b7.interactable = false;
		b8.interactable = false;
		b9.interactable = false;
		b10.interactable = false;
		b11.interactable = false;
	}
	public void NumButtonOn()
	{
		// The winnings display must read exactly "0". Any unclaimed amount keeps the slot buttons
		// disabled until the player takes it.
		if (winnerD.text == "0")
		{
			b0.interactable = true;
			b1.interactable = true;
			b2.interactable = true;
			b3.interactable = true;
			b4.interactable = true;
			b5.interactable = true;
			b6.interactable = true;
			b7.interactable = true;
			b8.interactable = true;
			b9.interactable = true;
			b10.interactable = true;
			b11.interactable = true;
		}
		else
		{
			NumButtonOff();
		}
	}
	public void ChipsOn()
	{
		buttonChip1.interactable = true;
		buttonChip5.interactable = true;
		buttonChip10.interactable = true;
		buttonChip50.interactable = true;
		buttonChip100.interactable = true;
		buttonChip500.interactable = true;
		buttonChip1000.interactable = true;
		buttonChip5000.interactable = true;
	}
	public void ChipsOff()
	{
		buttonChip1.interactable = false;
		buttonChip5.interactable = false;
		buttonChip10.interactable = false;
		buttonChip50.interactable = false;
		buttonChip100.interactable = false;
		buttonChip500.interactable = false;
		buttonChip1000.interactable = false;
		buttonChip5000.interactable = false;
	}

	/// <summary>
	/// Adds one chip to slot 0. Both branches give holding0 plus the chip, so 0 becomes 50 with a
	/// 50 chip and a second press makes it 100.
	/// </summary>
	public void LoadOn0()
	{
		DefaultBtns();
		bts.enabled = false;
		// scoreD already shows bal minus the pending sum. With bal 200, 150 pending and a 100
		// chip, the score is 50, which is below 100, so the chip is refused with the message.
		if (double.Parse(scoreD.text) >= AmountBetLoader && double.Parse(scoreD.text) > 0)
		{
			// This uses holding0 before the chip is added. Update and OnGUI rewrite scoreD from
			// bal and balance anyway.
			scoreD.text = (bal - (holding0)).ToString();
			if (holding0 != 0)
			{
				holding0 = holding0 + AmountBetLoader;
				on0.text = holding0.ToString();
			}
			else
			{
				holding0 = AmountBetLoader;
				on0.text = holding0.ToString();
			}
		}
		else
			MessageDisplay.text = "Your Minimum Bet is 1 !";
	}
	/// <summary>
	/// Same as LoadOn0 for slot 1. LoadOn2 to LoadOn11 repeat the pattern for their own slots.
	/// </summary>
	public void LoadOn1()
	{
		DefaultBtns();
		bts.enabled = false;
		if (double.Parse(scoreD.text) >= AmountBetLoader && double.Parse(scoreD.text) > 0)
		{
			scoreD.text = (bal - (holding1)).ToString();
			if (holding1 != 0)
			{
				holding1 = holding1 + AmountBetLoader;
				on1.text = holding1.ToString();
			}
			else
			{
				holding1 = AmountBetLoader;
				on1.text = holding1.ToString();
			}
		}
		else
			MessageDisplay.text = "Your Minimum Bet is 1 !";
	}
	public void LoadOn2()
	{
		DefaultBtns();
		bts.enabled = false;
		if (double.Parse(scoreD.text) >= AmountBetLoader && double.Parse(scoreD.text) > 0)
		{
			scoreD.text = (bal - (holding2)).ToString();
			if (holding2 != 0)
			{
				holding2 = holding2 + AmountBetLoader;
				on2.text = holding2.ToString();
			}
			else
			{
				holding2 = AmountBetLoader;
				on2.text = holding2.ToString();
			}
		}
		else
			MessageDisplay.text = "Your Minimum Bet is 1 !";
	}
	public void LoadOn3()
	{
		DefaultBtns();
		bts.enabled = false;

		if (double.Parse(scoreD.text) >= AmountBetLoader && double.Parse(scoreD.text) > 0)
		{
			scoreD.text = (bal - (holding3)).ToString();
			if (holding3 != 0)
			{
				holding3 = holding3 + AmountBetLoader;
				on3.text = holding3.ToString();
			}
			else
			{
				holding3 = AmountBetLoader;
				on3.text = holding3.ToString();
			}
		}
		else
			MessageDisplay.text = "Your Minimum Bet is 1 !";
	}
	public void LoadOn4()
	{
		DefaultBtns();
		bts.enabled = false;
		if (double.Parse(scoreD.text) >= AmountBetLoader && double.Parse(scoreD.text) > 0)
		{
			scoreD.text = (bal - (holding4)).ToString();
			if (holding4 != 0)
			{
				holding4 = holding4 + AmountBetLoader;
				on4.text = holding4.ToString();
			}
			else
			{
				holding4 = AmountBetLoader;
				on4.text = holding4.ToString();
			}
		}
		else
			MessageDisplay.text = "Your Minimum Bet is 1 !";
	}
	public void LoadOn5()
	{
		DefaultBtns();
		bts.enabled = false;
		if (double.Parse(scoreD.text) >= AmountBetLoader && double.Parse(scoreD.text) > 0)
		{
			scoreD.text = (bal - (holding5)).ToString();
			if (holding5 != 0)
			{
				holding5 = holding5 + AmountBetLoader;
				on5.text = holding5.ToString();
			}
			else
			{
				holding5 = AmountBetLoader;
				on5.text = holding5.ToString();
			}
		}
		else
			MessageDisplay.text = "Your Minimum Bet is 1 !";
	}
	public void LoadOn6()
	{
		DefaultBtns();
		bts.enabled = false;
		if (double.Parse(scoreD.text) >= AmountBetLoader && double.Parse(scoreD.text) > 0)
		{
			scoreD.text = (bal - (holding6)).ToString();
			if (holding6 != 0)
			{
				holding6 = holding6 + AmountBetLoader;
				on6.text = holding6.ToString();
			}
			else
			{
				holding6 = AmountBetLoader;
				on6.text = holding6.ToString();
			}
		}
		else
			MessageDisplay.text = "Your Minimum Bet is 1 !";
	}
	public void LoadOn7()
	{
		DefaultBtns();
		bts.enabled = false;
		if (double.Parse(scoreD.text) >= AmountBetLoader && double.Parse(scoreD.text) > 0)
		{
			scoreD.text = (bal - (holding7)).ToString();
			if (holding7 != 0)
			{
				holding7 = holding7 + AmountBetLoader;
				on7.text = holding7.ToString();
			}
			else
			{
				holding7 = AmountBetLoader;
				on7.text = holding7.ToString();
			}
		}
		else
			MessageDisplay.text = "Your Minimum Bet is 1 !";
	}
	public void LoadOn8()
	{
		DefaultBtns();
		bts.enabled = false;
		if (double.Parse(scoreD.text) >= AmountBetLoader && double.Parse(scoreD.text) > 0)
		{
			scoreD.text = (bal - (holding8)).ToString();
			if (holding8 != 0)
			{
				holding8 = holding8 + AmountBetLoader;
				on8.text = holding8.ToString();
			}
			else
			{
				holding8 = AmountBetLoader;
				on8.text = holding8.ToString();
			}
		}
		else
			MessageDisplay.text = "Your Minimum Bet is 1 !";
	}
	public void LoadOn9()
	{
		DefaultBtns();
		bts.enabled = false;
		if (double.Parse(scoreD.text) >= AmountBetLoader && double.Parse(scoreD.text) > 0)
		{
			scoreD.text = (bal - (holding9)).ToString();
			if (holding9 != 0)
			{
				holding9 = holding9 + AmountBetLoader;
				on9.text = holding9.ToString();
			}
			else
			{
				holding9 = AmountBetLoader;
				on9.text = holding9.ToString();
			}
		}
		else
			MessageDisplay.text = "Your Minimum Bet is 1 !";
	}
	public void LoadOn10()
	{
		DefaultBtns();
		bts.enabled = false;
		if (double.Parse(scoreD.text) >= AmountBetLoader && double.Parse(scoreD.text) > 0)
		{
			scoreD.text = (bal - (holding10)).ToString();
			if (holding10 != 0)
			{
				holding10 = holding10 + AmountBetLoader;
				on10.text = holding10.ToString();
			}
			else
			{
				holding10 = AmountBetLoader;
				on10.text = holding10.ToString();
			}
		}
		else
			MessageDisplay.text = "Your Minimum Bet is 1 !";
	}
	public void LoadOn11()
	{
		DefaultBtns();
		bts.enabled = false;
		if (double.Parse(scoreD.text) >= AmountBetLoader && double.Parse(scoreD.text) > 0)
		{
			scoreD.text = (bal - (holding11)).ToString();
			if (holding11 != 0)
			{
				holding11 = holding11 + AmountBetLoader;
				on11.text = holding11.ToString();
			}
			else
			{
				holding11 = AmountBetLoader;
				on11.text = holding11.ToString();
			}
		}
		else
			MessageDisplay.text = "Your Minimum Bet is 1 !";
	}


	/// <summary>
	/// Also stops the result blink. clearBetOnly leaves bts alone, which betRollBack relies on.
	/// </summary>
	public void ClearBet()
	{
		bts.enabled = false;
		clearBetOnly();
	}
	/// <summary>
	/// Clears only the pending stakes and their slot texts. Confirmed c_holdingN values stay, so
	/// c_balance is unchanged.
	/// </summary>
	public void clearBetOnly()
	{
		holding0 = 0;
		holding1 = 0;
		holding2 = 0;
		holding3 = 0;
		holding4 = 0;
		holding5 = 0;
		holding6 = 0;
		holding7 = 0;
		holding8 = 0;
		holding9 = 0;
		holding10 = 0;
		holding11 = 0;

		on0.text = string.Empty;
		on1.text = string.Empty;
		on2.text = string.Empty;
		on3.text = string.Empty;
		on4.text = string.Empty;
		on5.text = string.Empty;
		on6.text = string.Empty;
		on7.text = string.Empty;
		on8.text = string.Empty;
		on9.text = string.Empty;
		on10.text = string.Empty;
		on11.text = string.Empty;
	}
	/// <summary>
	/// Copies pending stakes into the confirmed set. c_balance picks them up on the next Update.
	/// </summary>
	public void ConfirmBet()
	{
		c_holding0 = holding0;
		c_holding1 = holding1;
		c_holding2 = holding2;
		c_holding3 = holding3;
		c_holding4 = holding4;
		c_holding5 = holding5;
		c_holding6 = holding6;
		c_holding7 = holding7;
		c_holding8 = holding8;
		c_holding9 = holding9;
		c_holding10 = holding10;
		c_holding11 = holding11;
	}
	/// <summary>
	/// Highlights every slot holding a pending stake. It runs after DefaultBtns has reset them all.
	/// </summary>
	public void CheckBtn()
	{
		if (holding0 != 0)
			b0.GetComponent<Image>().overrideSprite = ab0;
		if (holding1 != 0)
			b1.GetComponent<Image>().overrideSprite = ab1;
		if (holding2 != 0)
			b2.GetComponent<Image>().overrideSprite = ab2;
		if (holding3 != 0)
			b3.GetComponent<Image>().overrideSprite = ab3;
		if (holding4 != 0)
			b4.GetComponent<Image>().overrideSprite = ab4;
		if (holding5 != 0)
			b5.GetComponent<Image>().overrideSprite = ab5;
		if (holding6 != 0)
			b6.GetComponent<Image>().overrideSprite = ab6;
		if (holding7 != 0)
			b7.GetComponent<Image>().overrideSprite = ab7;
		if (holding8 != 0)
			b8.GetComponent<Image>().overrideSprite = ab8;
		if (holding9 != 0)
			b9.GetComponent<Image>().overrideSprite = ab9;
		if (holding10 != 0)
			b10.GetComponent<Image>().overrideSprite = ab10;
		if (holding11 != 0)
			b11.GetComponent<Image>().overrideSprite = ab11;
	}
	public void betOk()
	{
		DefaultBtns();
		bts.enabled = false;
		// Confirming needs the winnings display at "0". Otherwise the player is told to take
		// first.
		if (winnerD.text == "0")
		{
			NetCheck(u_name);
		}
		else
		{
			MessageDisplay.text = "Please Take Winning Amount To Bet Again";
		}
	}
	/// <summary>
	/// Collects winnings only after UpdateUserInfo returns non-null. Points grow by "winnerTS", which
	/// int.Parse reads, so it must be a whole number string. takeValue blocks a second collect
	/// until Start() resets it.
	/// </summary>
	public void takeBtn()
	{
		if (takeValue == 0)
		{
			if (takeWinningsCoroutine != null)
				StopCoroutine(takeWinningsCoroutine);
			takeWinningsCoroutine = StartCoroutine(ins.UpdateUserInfo(u_name, (res) =>
			{
				if (res != null)
				{
					onlineUpd = 1;
					DefaultBtns();
					bts.enabled = false;
					takeValue = 1;
					ClearBet();
					bal = bal + int.Parse(PlayerPrefs.GetString("winnerTS"));
					win = 0;
					scoreD.text = bal.ToString();
					winnerD.text = win.ToString();
					PlayerPrefs.SetString("points", bal.ToString());
					PlayerPrefs.SetString("winnerTS", win.ToString());
					MessageDisplay.text = "  ";
				}
				else
				{
					MessageDisplay.text = "Take not completed. Please try again.";
				}
			}));

			MessageDisplay.text = " ";
			if (c1 != null)
				StopCoroutine(c1);
		}

		else
		{
			MessageDisplay.text = "  ";
		}
	}

	public void NetCheck(string u_name)
	{
		// betOkValue is set first, so later calls in the same round do nothing. win comes from
		// "winnerTS" through Update.
		if (betOkValue != 1 && win == 0)
		{
			betOkValue = 1;
			ConfirmBet();
			// Only slots with a stake overwrite their pair. Slots at 0 keep whatever the pair held
			// before.
			if (c_holding0 != 0)
			{
				betValue0 = c_holding0;
				betOnNum0 = 0;
			}
			if (c_holding1 != 0)
			{
				betValue1 = c_holding1;
				betOnNum1 = 1;
			}
			if (c_holding2 != 0)
			{
				betOnNum2 = 2;
				betValue2 = c_holding2;
			}
			if (c_holding3 != 0)
			{
				betValue3 = c_holding3;
				betOnNum3 = 3;
			}
			if (c_holding4 != 0)
			{
				betValue4 = c_holding4;
				betOnNum4 = 4;
			}
			if (c_holding5 != 0)
			{
				betValue5 = c_holding5;
				betOnNum5 = 5;
			}
			if (c_holding6 != 0)
			{
				betValue6 = c_holding6;
				betOnNum6 = 6;
			}
			if (c_holding7 != 0)
			{
				betValue7 = c_holding7;
				betOnNum7 = 7;
			}
			if (c_holding8 != 0)
			{
				betValue8 = c_holding8;
				betOnNum8 = 8;
			}
			if (c_holding9 != 0)
			{
				betValue9 = c_holding9;
				betOnNum9 = 9;
			}
			if (c_holding10 != 0)
			{
				betValue10 = c_holding10;
				betOnNum10 = 10;
			}
			if (c_holding11 != 0)
			{
				betValue11 = c_holding11;
				betOnNum11 = 11;
			}
			// All twelve amounts are sent, zeros included, as the string arguments of
			// SendBetValue.
			BetOn0 = c_holding0.ToString();
			BetOn1 = c_holding1.ToString();
			BetOn2 = c_holding2.ToString();
			BetOn3 = c_holding3.ToString();
			BetOn4 = c_holding4.ToString();
			BetOn5 = c_holding5.ToString();
			BetOn6 = c_holding6.ToString();
			BetOn7 = c_holding7.ToString();
			BetOn8 = c_holding8.ToString();
			BetOn9 = c_holding9.ToString();
			BetOn10 = c_holding10.ToString();
			BetOn11 = c_holding11.ToString();
			// "points" takes the score after the pending stakes are deducted, and "tempBet" takes
			// the pending sum.
			PlayerPrefs.SetString("points", scoreD.text);
			PlayerPrefs.SetString("tempBet", balance.ToString());
			NumButtonOff();
			BetOkBtn.interactable = false;
			TakeBtn.interactable = false;
			ClearBetBtn.interactable = false;
			PreBetBtn.interactable = false;
			if (c3 != null)
				StopCoroutine(c3);
		}
	}
	/// <summary>
	/// Leaving is allowed only before a confirm. It loads the scene at build index 1.
	/// </summary>
	public void ExitGame()
	{
		if (betOkValue != 1)
			SceneManager.LoadScene(1);
	}

	/// <summary>
	/// Asks the server whether this session is still valid, with a 5-second timeout. On a network
	/// or HTTP error it only logs, and the player stays in the scene.
	/// </summary>
	public IEnumerator LoginCheck(string u_name)
	{
		using (UnityWebRequest www = UnityWebRequest.Get(ConfigLoader.URL + "/login/check"))
		{
			www.SetRequestHeader(PersistanceManagerScript.headerkey, PersistanceManagerScript.token_Type + " " + PersistanceManagerScript.headerToken);
			www.timeout = 5;
			yield return www.SendWebRequest();

			if (www.isNetworkError || www.isHttpError)
			{
				Debug.Log(www.error);
			}
			else
			{
				string serverResponse = www.downloadHandler.text;
				SimpleJSON.JSONObject loginAll = (SimpleJSON.JSONObject)SimpleJSON.JSON.Parse(serverResponse);
				// The response's first element's first element carries "status". A value of "0",
				// or any value other than the stored "uniqid", sends the player to scene 0.
				if (loginAll[0][0]["status"].Value == "0" || (loginAll[0][0]["status"].Value != PlayerPrefs.GetString("uniqid")))
				{
					SceneManager.LoadScene(0);
				}
			}
		}
	}

	public void login_C()
	{

		if (loginCheckCoroutine != null)
			StopCoroutine(loginCheckCoroutine);
		loginCheckCoroutine = StartCoroutine(LoginCheck(u_name));
	}

	/// <summary>
	/// A negative angle of -1 or less acts as "leave unchanged". The round reset passes -1 for the
	/// wheel so only the ball is restored.
	/// </summary>
	public void Wheel_Ball(float ballAngle, float wheelAngle)
	{
		if (ballAngle > -1)
		{
			mr.transform.rotation = Quaternion.Euler(0, ballAngle, 0);
		}
		if (wheelAngle > -1)
		{
			sr1.transform.rotation = Quaternion.Euler(0, 0, wheelAngle);
		}
	}
	/// <summary>
	/// Both rotate relative to the current orientation by the given degrees per call, so the speed
	/// depends on frame rate.
	/// </summary>
	private void rotateWheel(float speedW)
	{
		sr1.transform.Rotate(0, 0, speedW);
	}
	private void rotateSphere(float speedS)
	{
		mr.transform.Rotate(0, speedS, 0);
	}
	// Update is called once per frame
	public void Update()
	{

		// Down arrow jumps straight to the 1 chip, shown with its active sprite.
		if (Input.GetKeyDown(KeyCode.DownArrow))
		{
			buttonChip1.image.sprite = achips1;
			buttonChip5.image.sprite = dchips5;
			buttonChip10.image.sprite = dchips10;
			buttonChip50.image.sprite = dchips50;
			buttonChip100.image.sprite = dchips100;
			buttonChip500.image.sprite = dchips500;
			buttonChip1000.image.sprite = dchips1000;
			buttonChip5000.image.sprite = dchips5000;
			chips1();
		}
		if (Input.GetKeyDown(KeyCode.RightArrow))
		{
			// The else-if chain moves one step per press, since each branch changes
			// AmountBetLoader. For example, 50 becomes 100. At 5000 it stays at 5000.
			if (AmountBetLoader == 1)
			{
				buttonChip1.image.sprite = dchips1;
				buttonChip5.image.sprite = achips5;
				buttonChip10.image.sprite = dchips10;
				buttonChip50.image.sprite = dchips50;
				buttonChip100.image.sprite = dchips100;
				buttonChip500.image.sprite = dchips500;
				buttonChip1000.image.sprite = dchips1000;
				buttonChip5000.image.sprite = dchips5000;
				chips5();
			}
			else if (AmountBetLoader == 5)
			{
				buttonChip1.image.sprite = dchips1;
				buttonChip5.image.sprite = dchips5;
				buttonChip10.image.sprite = achips10;
				buttonChip50.image.sprite = dchips50;
				buttonChip100.image.sprite = dchips100;
				buttonChip500.image.sprite = dchips500;
				buttonChip1000.image.sprite = dchips1000;
				buttonChip5000.image.sprite = dchips5000;
				chips10();
			}
			else if (AmountBetLoader == 10)
			{
				buttonChip1.image.sprite = dchips1;
				buttonChip5.image.sprite = dchips5;
				buttonChip10.image.sprite = dchips10;
				buttonChip50.image.sprite = achips50;
				buttonChip100.image.sprite = dchips100;
				buttonChip500.image.sprite = dchips500;
				buttonChip1000.image.sprite = dchips1000;
				buttonChip5000.image.sprite = dchips5000;
				chips50();
			}
			else if (AmountBetLoader == 50)
			{
				buttonChip1.image.sprite = dchips1;
				buttonChip5.image.sprite = dchips5;
				buttonChip10.image.sprite = dchips10;
				buttonChip50.image.sprite = dchips50;
				buttonChip100.image.sprite = achips100;
				buttonChip500.image.sprite = dchips500;
				buttonChip1000.image.sprite = dchips1000;
				buttonChip5000.image.sprite = dchips5000;
				chips100();
			}
			else if (AmountBetLoader == 100)
			{
				buttonChip1.image.sprite = dchips1;
				buttonChip5.image.sprite = dchips5;
				buttonChip10.image.sprite = dchips10;
				buttonChip50.image.sprite = dchips50;
				buttonChip100.image.sprite = dchips100;
				buttonChip500.image.sprite = achips500;
				buttonChip1000.image.sprite = dchips1000;
				buttonChip5000.image.sprite = dchips5000;
				chips500();
			}
			else if (AmountBetLoader == 500)
			{
				buttonChip1.image.sprite = dchips1;
				buttonChip5.image.sprite = dchips5;
				buttonChip10.image.sprite = dchips10;
				buttonChip50.image.sprite = dchips50;
				buttonChip100.image.sprite = dchips100;
				buttonChip500.image.sprite = dchips500;
				buttonChip1000.image.sprite = achips1000;
				buttonChip5000.image.sprite = dchips5000;
				chips1000();
			}
			else if (AmountBetLoader == 1000)
			{
				buttonChip1.image.sprite = dchips1;
				buttonChip5.image.sprite = dchips5;
				buttonChip10.image.sprite = dchips10;
				buttonChip50.image.sprite = dchips50;
				buttonChip100.image.sprite = dchips100;
				buttonChip500.image.sprite = dchips500;
				buttonChip1000.image.sprite = dchips1000;
				buttonChip5000.image.sprite = achips5000;
				chips5000();
			}
			else if (AmountBetLoader == 5000)
			{
				buttonChip1.image.sprite = dchips1;
				buttonChip5.image.sprite = dchips5;
				buttonChip10.image.sprite = dchips10;
				buttonChip50.image.sprite = dchips50;
				buttonChip100.image.sprite = dchips100;
				buttonChip500.image.sprite = dchips500;
				buttonChip1000.image.sprite = dchips1000;
				buttonChip5000.image.sprite = achips5000;
				chips5000();
			}
		}

		// Mirror of the right-arrow chain: 100 becomes 50, and 1 stays at 1.
		if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			if (AmountBetLoader == 5000)
			{
				buttonChip1.image.sprite = dchips1;
				buttonChip5.image.sprite = dchips5;
				buttonChip10.image.sprite = dchips10;
				buttonChip50.image.sprite = dchips50;
				buttonChip100.image.sprite = dchips100;
				buttonChip500.image.sprite = dchips500;
				buttonChip1000.image.sprite = achips1000;
				buttonChip5000.image.sprite = dchips5000;
				chips1000();
			}
			else if (AmountBetLoader == 1000)
			{
				buttonChip1.image.sprite = dchips1;
				buttonChip5.image.sprite = dchips5;
				buttonChip10.image.sprite = dchips10;
				buttonChip50.image.sprite = dchips50;
				buttonChip100.image.sprite = dchips100;
				buttonChip500.image.sprite = achips500;
				buttonChip1000.image.sprite = dchips1000;
				buttonChip5000.image.sprite = dchips5000;
				chips500();
			}
			else if (AmountBetLoader == 500)
			{
				buttonChip1.image.sprite = dchips1;
				buttonChip5.image.sprite = dchips5;
				buttonChip10.image.sprite = dchips10;
				buttonChip50.image.sprite = dchips50;
				buttonChip100.image.sprite = achips100;
				buttonChip500.image.sprite = dchips500;
				buttonChip1000.image.sprite = dchips1000;
				buttonChip5000.image.sprite = dchips5000;
				chips100();
			}
			else if (AmountBetLoader == 100)
			{
				buttonChip1.image.sprite = dchips1;
				buttonChip5.image.sprite = dchips5;
				buttonChip10.image.sprite = dchips10;
				buttonChip50.image.sprite = achips50;
				buttonChip100.image.sprite = dchips100;
				buttonChip500.image.sprite = dchips500;
				buttonChip1000.image.sprite = dchips1000;
				buttonChip5000.image.sprite = dchips5000;
				chips50();
			}
			else if (AmountBetLoader == 50)
			{
				buttonChip1.image.sprite = dchips1;
				buttonChip5.image.sprite = dchips5;
				buttonChip10.image.sprite = achips10;
				buttonChip50.image.sprite = dchips50;
				buttonChip100.image.sprite = dchips100;
				buttonChip500.image.sprite = dchips500;
				buttonChip1000.image.sprite = dchips1000;
				buttonChip5000.image.sprite = dchips5000;
				chips10();
			}
			else if (AmountBetLoader == 10)
			{
				buttonChip1.image.sprite = dchips1;
				buttonChip5.image.sprite = achips5;
				buttonChip10.image.sprite = dchips10;
				buttonChip50.image.sprite = dchips50;
				buttonChip100.image.sprite = dchips100;
				buttonChip500.image.sprite = dchips500;
				buttonChip1000.image.sprite = dchips1000;
				buttonChip5000.image.sprite = dchips5000;
				chips5();
			}
			else if (AmountBetLoader == 5)
			{
				buttonChip1.image.sprite = achips1;
				buttonChip5.image.sprite = dchips5;
				buttonChip10.image.sprite = dchips10;
				buttonChip50.image.sprite = dchips50;
				buttonChip100.image.sprite = dchips100;
				buttonChip500.image.sprite = dchips500;
				buttonChip1000.image.sprite = dchips1000;
				buttonChip5000.image.sprite = dchips5000;
				chips1();
			}
			else if (AmountBetLoader == 1)
			{
				buttonChip1.image.sprite = achips1;
				buttonChip5.image.sprite = dchips5;
				buttonChip10.image.sprite = dchips10;
				buttonChip50.image.sprite = dchips50;
				buttonChip100.image.sprite = dchips100;
				buttonChip500.image.sprite = dchips500;
				buttonChip1000.image.sprite = dchips1000;
				buttonChip5000.image.sprite = dchips5000;
				chips1();
			}
		}
		// Keyboard shortcuts work only until a bet is confirmed. The (int) timer must be 11 to 54,
		// so 10.9 casts to 10 and is excluded.
		if (betOkValue == 0)
		{
			// F1 to F12 map to slots 0 to 11.
			if (Input.GetKeyUp(KeyCode.F1) && (int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
			{
				b0.GetComponent<Image>().overrideSprite = ab0;
				LoadOn0();
			}
			if (Input.GetKeyUp(KeyCode.F2) && (int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
			{
				CheckBtn();
				b1.GetComponent<Image>().overrideSprite = ab1;
				LoadOn1();
			}
			if (Input.GetKeyUp(KeyCode.F3) && (int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
			{
				CheckBtn();
				b2.GetComponent<Image>().overrideSprite = ab2;
				LoadOn2();
			}
			if (Input.GetKeyUp(KeyCode.F4) && (int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
			{
				CheckBtn();
				b3.GetComponent<Image>().overrideSprite = ab3;
				LoadOn3();
			}
			if (Input.GetKeyUp(KeyCode.F5) && (int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
			{
				CheckBtn();
				b4.GetComponent<Image>().overrideSprite = ab4;
				LoadOn4();
			}
			if (Input.GetKeyUp(KeyCode.F6) && (int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
			{
				CheckBtn();
				b5.GetComponent<Image>().overrideSprite = ab5;
				LoadOn5();
			}
			if (Input.GetKeyUp(KeyCode.F7) && (int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
			{
				CheckBtn();
				b6.GetComponent<Image>().overrideSprite = ab6;
				LoadOn6();
			}
			if (Input.GetKeyUp(KeyCode.F8) && (int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
			{
				CheckBtn();
				b7.GetComponent<Image>().overrideSprite = ab7;
				LoadOn7();
			}
			if (Input.GetKeyUp(KeyCode.F9) && (int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
			{
				CheckBtn();
				b8.GetComponent<Image>().overrideSprite = ab8;
				LoadOn8();
			}
			if (Input.GetKeyUp(KeyCode.F10) && (int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
			{
				CheckBtn();
				b9.GetComponent<Image>().overrideSprite = ab9;
				LoadOn9();
			}
			if (Input.GetKeyUp(KeyCode.F11) && (int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
			{
				CheckBtn();
				b10.GetComponent<Image>().overrideSprite = ab10;
				LoadOn10();
			}
			if (Input.GetKeyUp(KeyCode.F12) && (int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
			{
				CheckBtn();
				b11.GetComponent<Image>().overrideSprite = ab11;
				LoadOn11();
			}
			// Backspace clears the pending stakes and shows the clear button as pressed.
			if (Input.GetKeyUp(KeyCode.Backspace) && (int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
			{
				ClearBetBtn.GetComponent<Image>().overrideSprite = aclear;
				BetOkBtn.image.sprite = dbet;
				TakeBtn.image.sprite = dtake;
				b0.image.sprite = db0;
				b1.image.sprite = db1;
				b2.image.sprite = db2;
				b3.image.sprite = db3;
				b4.image.sprite = db4;
				b5.image.sprite = db5;
				b6.image.sprite = db6;
				b7.image.sprite = db7;
				b8.image.sprite = db8;
				b9.image.sprite = db9;
				b10.image.sprite = db10;
				b11.image.sprite = db11;
				ClearBet();
			}
			// Space triggers a take, then highlights the slots that still hold stakes.
			if (Input.GetKeyUp(KeyCode.Space) && (int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
			{
				ClearBetBtn.GetComponent<Image>().overrideSprite = dclear;
				BetOkBtn.GetComponent<Image>().overrideSprite = dbet;
				TakeBtn.GetComponent<Image>().overrideSprite = atake;
				PreBetBtn.GetComponent<Image>().overrideSprite = dclear;
				takeBtn();
				CheckBtn();
			}
			// Enter on the keypad confirms, then returns the confirm button to its default sprite.
			if (Input.GetKeyUp(KeyCode.KeypadEnter) && (int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
			{
				ClearBetBtn.GetComponent<Image>().overrideSprite = dclear;
				BetOkBtn.GetComponent<Image>().overrideSprite = abet;
				TakeBtn.GetComponent<Image>().overrideSprite = dtake;
				PreBetBtn.GetComponent<Image>().overrideSprite = dclear;
				betOk();
				BetOkBtn.image.sprite = dbet;
			}
			// Either Control key rebets the previous round's stakes.
			if (Input.GetKeyUp(KeyCode.RightControl) || Input.GetKeyUp(KeyCode.LeftControl))
			{
				if ((int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
				{
					ClearBetBtn.GetComponent<Image>().overrideSprite = dclear;
					BetOkBtn.GetComponent<Image>().overrideSprite = dbet;
					TakeBtn.GetComponent<Image>().overrideSprite = dtake;
					PreBetBtn.GetComponent<Image>().overrideSprite = aclear;
					PrevBet();
				}
			}
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				ExitGame();
			}
		}
		// Keeps the screen from dimming; it is reapplied every frame.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// This uses the pending sum from the previous frame, because balance is recomputed two
		// lines below. OnGUI then rewrites scoreD with the new sum.
		scoreD.text = (bal - balance).ToString();
		Win = PlayerPrefs.GetString("winnerTS");
		win = double.Parse(Win);
		balance = holding0 + holding1 + holding2 + holding3 + holding4 + holding5 + holding6 + holding7 + holding8 + holding9 + holding10 + holding11;

		c_balance = c_holding0 + c_holding1 + c_holding2 + c_holding3 + c_holding4 + c_holding5 + c_holding6 + c_holding7 + c_holding8 + c_holding9 + c_holding10 + c_holding11;
		c_scoreD = bal - c_balance;

		// Once per round, at timer 1, it fetches game details and the last results. A null
		// callback result marks the network as offline.
		if ((int)mt.myCoolTimer == 1 && GotRes == 1)
		{
			// The stop runs when either handle is set, and StopCoroutine is given both, so it
			// relies on gameDetailsCoroutine and lastResultsCoroutine always being assigned
			// together, as they are just below.
			if (gameDetailsCoroutine != null || lastResultsCoroutine != null)
			{
				StopCoroutine(gameDetailsCoroutine);
				StopCoroutine(lastResultsCoroutine);
			}

			gameDetailsCoroutine = StartCoroutine(preP.getDetailsOnline(u_name, (res) =>
			{
				if (res == null)
				{
					checkNetwork.setOffline();
				}
			}));

			lastResultsCoroutine = StartCoroutine(preP.getLast(u_name, (res) =>
				{
					if (res == null)
					{
						checkNetwork.setOffline();
					}
				}));
			GotRes = 0;
		}
		//round robin
		if ((int)mt.myCoolTimer == 54 || (int)mt.myCoolTimer == 44 ||
			(int)mt.myCoolTimer == 34 || (int)mt.myCoolTimer == 24 || (int)mt.myCoolTimer == 14)
		{
			// The while with break acts as an if. count keeps login_C to one call per matching
			// second.
			while (count == 0)
			{
				login_C();
				count++;
				break;
			}
			if (c6 != null)
				StopCoroutine(c6);
		}
		// One second after each login-check second, count reopens for the next one.
		if ((int)mt.myCoolTimer == 53 || (int)mt.myCoolTimer == 43 ||
			(int)mt.myCoolTimer == 33 || (int)mt.myCoolTimer == 23 || (int)mt.myCoolTimer == 13)
		{
			count = 0;
		}//round robin ends
		// Spin phase: it shows the bet outcome, locks every control and turns the ball by -6
		// degrees per frame. A new SpinTheWheel starts on each frame of this phase, each taking
		// its start from the wheel's current angle.
		if ((int)mt.myCoolTimer > 54)
		{
			// No confirmed stake and no winnings make the round a demo.
			if (c_balance == 0 && win == 0)
			{
				MessageDisplay.text = "This is Demo Game Because You don't Press BetOk button";

			}
			else if (win == 0)
			{
				if (betAccepted)
				{
					MessageDisplay.text = "Your Bet has been accepted";
				}
				else
				{
					MessageDisplay.text = "Your Bet is NOT PLACED ON SERVER";
				}
			}
			else
			{
				MessageDisplay.text = "Please Take Winning Amount to Bet Again";
			}
			NumButtonOff();
			TakeBtn.interactable = false;
			BetOkBtn.interactable = false;
			ClearBetBtn.interactable = false;
			PreBetBtn.interactable = false;
			rotateSphere(-6f);
			StartCoroutine(SpinTheWheel());
		}

		// Once per round, at timer 52, "ltTS" is copied into "tempTSL" when the two differ. When
		// they match, both are logged.
		if ((int)mt.myCoolTimer == 52 && compareLT == true)
		{
			if (PlayerPrefs.GetString("tempTSL") == PlayerPrefs.GetString("ltTS"))
			{
				Debug.LogError(PlayerPrefs.GetString("tempTSL"));
				Debug.LogError(PlayerPrefs.GetString("ltTS"));
			}
			else
			{
				PlayerPrefs.SetString("tempTSL", PlayerPrefs.GetString("ltTS"));
			}
			compareLT = false;
		}
		// Round reset. happen is set to 1 at second 10 and cleared here, so this runs once per
		// round. Start() reloads points and winner from PlayerPrefs and zeroes the holdings. That
		// is why ResultDisplay must run first: it writes the new "winnerTS" value that Start() then
		// reads back.
		if ((int)mt.myCoolTimer == 54 && happen == 1)
		{
			MessageDisplay.text = " ";

			ChipsOn();
			TakeBtn.interactable = true;
			BetOkBtn.interactable = true;
			ClearBetBtn.interactable = true;
			PreBetBtn.interactable = true;
			Wheel_Ball(float.Parse(PlayerPrefs.GetString("b_a_ts")), -1);
			ResultDisplay();
			Start();
			l10d.Start();
			happen = 0;

			if (winnerD.text == "0")
			{
				ClearBet();
			}
			compareLT = true;
		}
		// Clears the message partway through the betting window.
		if ((int)mt.myCoolTimer == 45)
		{
			MessageDisplay.text = " ";
		}

		// The betting window is 11 to 52 here, two seconds shorter than the key window. Until a
		// confirm, controls are re-enabled on every frame.
		if ((int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 53)
		{
			if (betOkValue != 1)
			{
				NumButtonOn();
				BetOkBtn.interactable = true;
				TakeBtn.interactable = true;
				ClearBetBtn.interactable = true;
				PreBetBtn.interactable = true;
				ChipsOn();
			}
			if (onlineUpd == 0)
			{
				StartCoroutine(ins.UpdateOnline(u_name));
				onlineUpd = 1;
			}
		}

		// Betting closes at timer 10. Any pending stake not yet confirmed is confirmed here, once.
		if ((int)mt.myCoolTimer == 10)
		{
			MessageDisplay.text = "Bet Time Over !!";
			while (count1 == 0)
			{
				NetCheck(u_name);
				count1++;
				break;
			}
			// c_balance was summed earlier in this frame, before this NetCheck. A confirmation
			// made just above is therefore seen only on a later frame where the timer still reads
			// 10.
			if (c_balance != 0 && happen1 == 0)
			{
				StartCoroutine(ins.SendBetValue(u_name, BetOn0, BetOn1, BetOn2, BetOn3, BetOn4, BetOn5,
				BetOn6, BetOn7, BetOn8, BetOn9, BetOn10, BetOn11, (res) =>
				{
					// A null response means the server did not place the bet. Points are restored
					// and the pending stakes dropped.
					if (res == null)
					{
						//SERVER ERROR || BET NOT PLACED
						betRollBack();
						betAccepted = false;
					}
					else
					{
						//BET ACCEPTED
						betAccepted = true;
					}
				}));
				DefaultBtns();
				NumButtonOff();
				// Snapshots the confirmed stakes so they can be rebet next round.
				PrevBetLoad();
				BetOkBtn.interactable = false;
				TakeBtn.interactable = false;
				ClearBetBtn.interactable = false;
				PreBetBtn.interactable = false;
				happen1 = happen1 + 1;
			}
			// Arms the round reset at 54 and lets UpdateOnline run again in the next betting
			// window.
			happen = 1;
			onlineUpd = 0;
		}
	}

	void betRollBack()
	{
		// Writes the unchanged bal back to "points", undoing the deduction that NetCheck saved.
		PlayerPrefs.SetString("points", bal.ToString());
		clearBetOnly();
	}

	public void ResultDisplay()
	{
		// The result slot and the new winnings come from PlayerPrefs, already stored by the fetch
		// at timer 1. Both must parse, or this throws.
		WheelResult = int.Parse(PlayerPrefs.GetString("res_ts"));

		print(WheelResult);
		newWinner = double.Parse(PlayerPrefs.GetString("new_winnerTS"));
		if(newWinner > 0){
			MessageDisplay.text = "Congratulations You Win! Please Take to bet Again.";
		}
		else{
			newWinner = 0;
			MessageDisplay.text = " ";
			ClearBet();
		}
		// Adds the new winnings to the unclaimed ones. With win 0 and 120 new, the display reads
		// "120", so NumButtonOn keeps the slots disabled until a take.
		winnerD.text = (win + newWinner).ToString();
		// "winnerTS" is only overwritten when a bet was confirmed this round. A demo round leaves
		// the saved winnings untouched.
		if (c_balance != 0)
		{
			PlayerPrefs.SetString("winnerTS", newWinner.ToString());
			clearNewWinner();
		}
		// Resets the saved bet value for every round, demo or not.
		PlayerPrefs.SetString("betVal", "0");
	}

	public void OnGUI()
	{
		// The timer is shown as whole seconds with two digits, so 7.9 appears as "00:07".
		TStimerDisplay.text = "00:" + ((int)mt.myCoolTimer).ToString("00");
		balanceD.text = balance.ToString();
		scoreD.text = (bal - balance).ToString();
	}

	private IEnumerator SpinTheWheel()
	{
		// Eases the wheel over 5 seconds using the first animation curve.
		float time = 5f;
		float timer = 0;
		spinning = true;
		float maxAngle = 1080 + float.Parse(PlayerPrefs.GetString("w_a_ts"));

		float startAngle = sr1.transform.eulerAngles.z;

		int animationCurveNumber = 0;
		while (timer < time)
		{
			// The target is recomputed every frame, so the wheel follows any change to "w_a_ts"
			// during the spin. Starting at 30 with a stored 90 gives maxAngle 1140, and the wheel
			// ends at 1170, which is three full turns past 90.
			maxAngle = 1080 + float.Parse(PlayerPrefs.GetString("w_a_ts")) - startAngle;
			float angle = maxAngle * animationCurves[animationCurveNumber].Evaluate(timer / time);
			sr1.transform.eulerAngles = new Vector3(0, 0, angle + startAngle);
			timer += Time.deltaTime;
			yield return 0;
		}

		// The loop stops before timer/time reaches 1, so the final angle is set exactly here.
		sr1.transform.eulerAngles = new Vector3(0, 0, maxAngle + startAngle);
		spinning = false;
	}

	/// <summary>
	/// On success it writes "points", "tempBal" and "winnerTS" from the first element of the first
	/// element of the response. On any network or HTTP error or a blank body the callback gets null
	/// and PlayerPrefs are left unchanged.
	/// </summary>
	public IEnumerator GetUserBal(string username, System.Action<string> success)
	{
		using (UnityWebRequest www = UnityWebRequest.Get(ConfigLoader.URL + "/bal"))
		{
			www.SetRequestHeader(PersistanceManagerScript.headerkey, PersistanceManagerScript.token_Type + " " + PersistanceManagerScript.headerToken);
			www.timeout = 5;
			// Turns off the Expect: 100-continue handshake, so the request is sent in one round
			// trip.
			www.useHttpContinue = false;
			yield return www.SendWebRequest();

			// A blank body counts as a failure, just like a network or HTTP error.
			if (www.isNetworkError || www.isHttpError || string.IsNullOrWhiteSpace(www.downloadHandler.text))
			{
				Debug.Log(www.error);
				success?.Invoke(null);
			}
			else
			{
				Debug.Log(www.downloadHandler.text);
				SimpleJSON.JSONObject balanceJson = (SimpleJSON.JSONObject)SimpleJSON.JSON.Parse(www.downloadHandler.text);
				PlayerPrefs.SetString("points", balanceJson[0][0]["points"].Value);
				PlayerPrefs.SetString("tempBal", balanceJson[0][0]["tempBal"].Value);
				PlayerPrefs.SetString("winnerTS", balanceJson[0][0]["winnerTS"].Value);
				success?.Invoke(www.downloadHandler.text);
			}
		}
	}
}
