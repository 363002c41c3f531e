/*
 * Runs one player's side of a ten-digit betting round: picking a chip, staking on digits,
 * confirming and sending the bet, showing the result, spinning the wheel and collecting winnings.
 * Stakes sit in holding until NetCheck freezes them into c_holding and builds the BetOn strings,
 * which SendBet posts once per round. An accepted bet becomes the previous bet in prev_b and is
 * also copied to SyncManager, so it survives a scene change. Update acts as a state machine keyed
 * on the whole-second value of mt.myCoolTimer: keyboard betting works only from 11 to 54, the bet
 * closes at 10, the result phase runs above 54 and the board is reset at 54. Balance and winnings
 * are read from PlayerPrefs strings and written back to them, so those keys must hold parseable
 * numbers.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.Timers;
using System.Xml.Serialization;
using SimpleJSON;
using System.Reflection;


using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.UI;

public class FTGameControl : MonoBehaviour
{

    #region CoroutineStore
    private Coroutine c1;
    private Coroutine loginCheckCoroutine;
    private Coroutine c3;
    private Coroutine c4;
    private Coroutine c5;
    private Coroutine c6;
    private Coroutine c7;
    /// <summary>
    /// Kept so that a new take request, or the start of the betting window, can stop a request that
    /// is still running.
    /// </summary>
    private Coroutine takeWinningsCoroutine;
    #endregion
    /// <summary>
    /// Counts sends this round. SendBet posts only while it is 0, and LoadCycle sets it back to 0
    /// each round.
    /// </summary>
    public int happen1 =0;
    /// <summary>
    /// Total of the confirmed stakes in c_holding. A nonzero value means a bet was confirmed this
    /// round, which ResultDisplay and the result-phase message both test.
    /// </summary>
    public double c_balance = 0;
    public double c_scoreD = 0;
    /// <summary>
    /// Lets the reset at second 54 run once per visit: that reset clears it, and seconds 53 and 10
    /// set it back to 1.
    /// </summary>
    public int happen = 1;
    /// <summary>
    /// Makes the second-1 step run on a single frame per round; LoadCycle sets it back to 1.
    /// </summary>
    public int GotRes = 1;
    /// <summary>
    /// 1 while adding and -1 in removal mode. The chip handlers multiply the chip value by it, so
    /// AmountBetLoader carries the sign.
    /// </summary>
    private int trashMultiplier = 1;
    /// <summary>
    /// Signed amount that one press adds to a digit. For example, chip 50 in removal mode is -50.
    /// </summary>
    public double AmountBetLoader = 1;
    /// <summary>
    /// Unconfirmed stake on each digit 0 to 9, indexed by digit.
    /// </summary>
    private double[] holding = new double[10];
    /// <summary>
    /// Last accepted stake set, which PrevBet applies again.
    /// </summary>
    private double[] prev_b = new double[10];
    /// <summary>
    /// Stakes frozen at confirmation. BetOn0 to BetOn9 and the SyncManager copy are built from it.
    /// </summary>
    private double[] c_holding = new double[10];
    public string Bal;
    /// <summary>
    /// Player balance before any stake of this round, parsed from the points key.
    /// </summary>
    public double bal;
    public string Win;
    /// <summary>
    /// Winnings not yet taken. While it is nonzero the digits stay locked and NetCheck refuses to
    /// confirm.
    /// </summary>
    public double win;
    public double takeTemp = 0;
    /// <summary>
    /// Set to 0 at bet close. The first frame of the next betting window stops any take request
    /// still running and sets it back to 1.
    /// </summary>
    public int onlineUpd = 0;
    public double reload = 1;
    /// <summary>
    /// Becomes 1 once the bet is confirmed. It blocks keyboard betting and stops the window from
    /// unlocking the controls until LoadCycle sets it back to 0.
    /// </summary>
    public double betOkValue = 0;
    /// <summary>
    /// Becomes 1 after a successful take, so a second take in the same round does nothing.
    /// </summary>
    public double takeValue = 0;
    public float BallAngle, WheelAngle, BallAngleTemp, WheelAngleTemp;
    /// <summary>
    /// Winning digit parsed from the res_ft key in ResultDisplay.
    /// </summary>
    public int WheelResult;
    /// <summary>
    /// Limits the session check to one request per visit to second 54, 44, 34, 24 or 14. It is
    /// reset at the following 52, 43, 33, 23 or 13.
    /// </summary>
    public int count = 0;
    /// <summary>
    /// Makes the confirmation at second 10 run once; LoadCycle resets it.
    /// </summary>
    public int count1 = 0;
    public blinking blink;
    public myTimer mt;
    public ResultBlinkFT rft;
    public UpdateDB_FT ins;
    public PlayerPrefs_FT preFT;
    public CheckNetworkFT checkNetwork;
    public Button trashBtn;
    public InputField balanceD;
    public InputField FTtimerDisplay, MessageDisplay, scoreD, winnerD, lastD;
    public AudioSource winSound, betClick;
    /// <summary>
    /// True while any stake is placed. It decides whether the bet button confirms the stakes or
    /// reloads the previous bet.
    /// </summary>
    private bool betOkActive;
    /// <summary>
    /// Sum of prev_b. PrevBet checks it against the shown balance before applying the previous bet.
    /// </summary>
    private double prev_total;

    /// <summary>
    /// Confirmed stake per digit as text. NetCheck builds these and SendBet passes them to
    /// SendBetValue in digit order.
    /// </summary>
    private string BetOn0;
    private string BetOn1;
    private string BetOn2;
    private string BetOn3;
    private string BetOn4;
    private string BetOn5;
    private string BetOn6;
    private string BetOn7;
    private string BetOn8;
    private string BetOn9;
    /// <summary>
    /// Win for the round just ended, read from new_winnerFT. Negative values are replaced by 0.
    /// </summary>
    public double newWinner;
    /// <summary>
    /// NetCheck copies each nonzero confirmed stake into betValue and zeroes the same index of
    /// betOnNum; clearNewWinner zeroes betValue.
    /// </summary>
    private double[] betOnNum = new double[10];
    private double[] betValue = new double[10];
    /// <summary>
    /// Total of holding, shown in balanceD. It also sets the bet button label through setBetOkText.
    /// </summary>
    public double balance = 0;
    //Define custom variables here
    public string u_name;
    public Button b1, b2, b3, b4, b5, b6, b7, b8, b9, b0;
    public SpriteRenderer sr1;
    public MeshRenderer mr;
    public List<AnimationCurve> animationCurves;
    public Sprite ab0, ab1, ab2, ab3, ab4, ab5, ab6, ab7, ab8, ab9, aclear, abet, atake, atrash;
    public Sprite db0, db1, db2, db3, db4, db5, db6, db7, db8, db9, dclear, dbet, dtake, dtrash;
    public Button ClearBetBtn, BetOkBtn, TakeBtn, PrevBetBtn, cancelSpecificBtn;
    public Button buttonChip1, buttonChip5, buttonChip10, buttonChip50, buttonChip100, buttonChip500, buttonChip1000, buttonChip5000;
    public Sprite dchips1, dchips5, dchips10, dchips50, dchips100, dchips500, dchips1000, dchips5000;
    public Sprite achips1, achips5, achips10, achips50, achips100, achips500, achips1000, achips5000;
    /// <summary>
    /// True while SpinTheWheel is animating.
    /// </summary>
    private bool spinning = false;
    /// <summary>
    /// One stake field per digit; field i shows holding[i], and a blank field means no stake.
    /// </summary>
    public InputField[] on = new InputField[10];
    public Sprite[] ab = new Sprite[10];
    public Sprite[] db = new Sprite[10];
    /// <summary>
    /// Set by the reset at second 54 so that the check at second 52 runs once after each result.
    /// </summary>
    bool compareLT = false;
    /// <summary>
    /// Chip values in ascending order. highlightChip finds the buttonChipN, achipsN and dchipsN
    /// fields by appending each value to those names. If those fields are renamed, or a value is
    /// added here without matching fields, GetField returns null and the call fails.
    /// </summary>
    public int[] chipsKey = { 1, 5, 10, 50, 100, 500, 1000, 5000 };
    public AudioSource soundGameOver;

    /// <summary>
    /// Restores the ball and the wheel to the angles stored in b_a_ft and w_a_ft. Both keys must
    /// hold numbers, because float.Parse throws on an empty or non-numeric string.
    /// </summary>
    public void Awake()
    {
        mr.transform.rotation = Quaternion.Euler(0, float.Parse(PlayerPrefs.GetString("b_a_ft")), 0);         
        sr1.transform.rotation = Quaternion.Euler(0, 0, float.Parse(PlayerPrefs.GetString("w_a_ft")));        
        u_name = PersistanceManagerScript.Instance.user_session;
    }

    public void Start()
    {
        // LoadCycle must run before LoadBetOnButton, because LoadBetOnButton tests win, which
        // LoadCycle sets.
        LoadCycle();
        LoadBetOnButton();
        // Any retrieval error reported by SyncManager switches the network indicator to offline.
        // ExitGame removes this handler before leaving the scene.
        SyncManager.Instance.OnRetrieveErrorFT = (data) =>
        {
            checkNetwork.setOffline();
        };
    }
    /// <summary>
    /// Starts a round from PlayerPrefs: the balance comes from points, pending winnings from
    /// new_winnerFT when it is positive (otherwise winnerFT), and the last-result text from ltFT.
    /// It unlocks the chips and action buttons, resets the per-round flags and zeroes holding. It
    /// leaves the on[] fields and balance as they were; ClearBet clears those when there are no
    /// winnings.
    /// </summary>
    public void LoadCycle()
    {
        Bal = PlayerPrefs.GetString("points");
        bal = double.Parse(Bal);
        scoreD.text = bal + "";


        // For example, new_winnerFT "40" gives win 40, while "0" falls back to winnerFT.
        if (double.Parse(PlayerPrefs.GetString("new_winnerFT")) > 0)
        {
            Win = PlayerPrefs.GetString("new_winnerFT");
        } else
        {
            Win = PlayerPrefs.GetString("winnerFT");
        }
        win = double.Parse(Win);

        winnerD.text = win + "";
        lastD.text = PlayerPrefs.GetString("ltFT");

        ChipsOn();
        rft.enabled = true;
        BetOkBtn.interactable = true;
        TakeBtn.interactable = true;
        ClearBetBtn.interactable = true;
        cancelSpecificBtn.interactable = true;

        happen1 = 0;
        GotRes = 1;
        betOkValue = 0;
        takeValue = 0;
        newWinner = 0;
        count1 = 0;

        for(int i = 0; i < holding.Length; i++)
        {
            holding[i] = 0;
        }

        setBetOkText();
    }

    /// <summary>
    /// Runs after the server accepts a bet. It copies the confirmed stakes into prev_b, sums them
    /// and shares a copy with SyncManager. It also sets ftRecentbetCounter to 2: while the counter
    /// stays 2, ConfirmBet and SendBet skip their work and LoadBetOnButton restores the bet after a
    /// reload.
    /// </summary>
    public void PrevBetLoad()
    {
        prev_total = 0;
        for (int i = 0; i < c_holding.Length; i++)
        {
            prev_b[i] = c_holding[i];
            prev_total = prev_total + prev_b[i];
        }
        SyncManager.Instance.ftCHolding = (double[])c_holding.Clone();
        SyncManager.Instance.ftRecentbetCounter = 2;
    }
    /// <summary>
    /// Replaces the current stakes with prev_b rather than adding to them, and only when the shown
    /// balance covers prev_total; otherwise nothing changes. For example, a previous total of 30
    /// with 100 shown is applied, and the display then shows bal minus 30.
    /// </summary>
    public void PrevBet()
    {
        rft.enabled = false;
        if (prev_total <= double.Parse(scoreD.text))
        {
            for (int i = 0; i < holding.Length; i++)
            {
                holding[i] = prev_b[i];
                on[i].text = holding[i] + "";
            }
            updateBalance();
        }
    }

    /// <summary>
    /// Puts every digit button back to its default sprite.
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
    }

    /// <summary>
    /// Removes all unconfirmed stakes. The digits are unlocked again only if winnerD reads "0".
    /// </summary>
    public void ClearBet()
    {
        clearBetOnly();
        NumButtonOn();
        DefaultBtns();
        setBetOkText();
    }

    /// <summary>
    /// Empties the stakes and their fields; through updateBalance the full bal is shown again.
    /// Digit buttons and sprites are left alone.
    /// </summary>
    public void clearBetOnly()
    {
        for (int i = 0; i < holding.Length; i++)
        {
            holding[i] = 0;
            on[i].text = string.Empty;
        }
        updateBalance();
    }

    /// <summary>
    /// Drops the confirmed bet after a result. The zeroed copy also replaces the copy held by
    /// SyncManager.
    /// </summary>
    public void clearNewWinner()
    {
        c_scoreD = 0;
        c_balance = 0;
        for (int i = 0; i < c_holding.Length; i++)
        {
            c_holding[i] = 0;
            betValue[i] = 0;
        }
        SyncManager.Instance.ftCHolding = (double[])c_holding.Clone();
    }

    /// <summary>
    /// Selects a chip by value. The comparison uses the signed amount, so in removal mode the chip
    /// is always re-highlighted. A value not in chipsKey leaves every chip dim but is still used as
    /// the amount.
    /// </summary>
    public void chips(double value)
    {
        if(AmountBetLoader != value)
        {
            highlightChip(value);
        }
        // Keeps removal mode: chip 100 with a multiplier of -1 gives -100.
        AmountBetLoader = value * trashMultiplier;
        Debug.Log(AmountBetLoader);
    }

    private void highlightChip(double value)
    {
        Button chipButton;
        for(int i = 0; i < chipsKey.Length; i++)
        {
            // Reads the button and both sprites by field name, built from the chip value, such as
            // buttonChip50, achips50 and dchips50.
            chipButton = (Button) GetType().GetField("buttonChip" + chipsKey[i], BindingFlags.Instance | BindingFlags.Public).GetValue(this);
            if (chipsKey[i] == value)
            {
                chipButton.image.sprite = (Sprite)GetType().GetField("achips" + chipsKey[i], BindingFlags.Instance | BindingFlags.Public).GetValue(this);
            }
            else
            {
                chipButton.image.sprite = (Sprite)GetType().GetField("dchips" + chipsKey[i], BindingFlags.Instance | BindingFlags.Public).GetValue(this);
            }

        }
    }

    /// <summary>
    /// Same result as chips(1) without reflection; each chipsN below works the same way for its own
    /// value and is used by the arrow keys.
    /// </summary>
    public void chips1()
    {
        if (AmountBetLoader != 1)
        {
            highlightChip1();
        }
        AmountBetLoader = 1 * trashMultiplier;
        Debug.Log(AmountBetLoader);
    }

    public void chips5()
    {
        if(AmountBetLoader != 5)
        {
            highlightChip5();
        }
        AmountBetLoader = 5 * trashMultiplier;
        Debug.Log(AmountBetLoader);
    }
    public void chips10()
    {
        if(AmountBetLoader != 10)
        {
            highlightChip10();
        }
        AmountBetLoader = 10 * trashMultiplier;
        Debug.Log(AmountBetLoader);
    }
    public void chips50()
    {
        if(AmountBetLoader != 50)
        {
            highlightChip50();
        }
        AmountBetLoader = 50 * trashMultiplier; 
        Debug.Log(AmountBetLoader);
    }
    public void chips100()
    {
        if(AmountBetLoader != 100)
        {
            highlightChip100();
        }
        AmountBetLoader = 100 * trashMultiplier;
        Debug.Log(AmountBetLoader);
    }
    public void chips500()
    {
        if(AmountBetLoader != 500)
        {
            highlightChip500();
        }
        AmountBetLoader = 500 * trashMultiplier;
        Debug.Log(AmountBetLoader);
    }
    public void chips1000()
    {
        if(AmountBetLoader != 1000)
        {
            highlightChip1000();
        }
        AmountBetLoader = 1000 * trashMultiplier;
        Debug.Log(AmountBetLoader);
    }
    public void chips5000()
    {
        if(AmountBetLoader != 5000)
        {
            highlightChip5000();
        }
        AmountBetLoader = 5000 * trashMultiplier;
        Debug.Log(AmountBetLoader);
    }

    /// <summary>
    /// Locks all ten digit buttons.
    /// </summary>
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
    }

    /// <summary>
    /// The test compares text, so only the exact string "0" unlocks the digits. Writing a win of
    /// zero with win + "" produces that string.
    /// </summary>
    public void NumButtonOn()
    {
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
    /// Leaves removal mode and makes the chip amount positive again, for example -50 back to 50.
    /// </summary>
    private void TrashDefaultState()
    {
        trashBtn.image.sprite = dtrash;
        trashMultiplier = 1;
        AmountBetLoader = AmountBetLoader > 0 ? AmountBetLoader : AmountBetLoader * -1;
    }

    /// <summary>
    /// Toggles removal mode. Each toggle flips the sign of AmountBetLoader once.
    /// </summary>
    public void TrashBet()
    {
        if (trashMultiplier == -1)
        {
            TrashDefaultState();
        }
        else
        {
            trashBtn.image.sprite = atrash;
            trashMultiplier = -1;
            AmountBetLoader = AmountBetLoader < 0 ? AmountBetLoader : AmountBetLoader * -1;
        }
        setBetOkText();
    }

    /// <summary>
    /// A stake is accepted only when the shown balance covers the chip and is above zero, and the
    /// digit's stake would not go below zero. A negative chip passes both balance tests, so
    /// removal is never blocked by the balance.
    /// </summary>
    private bool BetCondition(int btnKey) { return double.Parse(scoreD.text) >= AmountBetLoader && (double.Parse(scoreD.text) > 0 || AmountBetLoader < 0) && AmountBetLoader + holding[btnKey] >= 0; }

    /// <summary>
    /// Adds AmountBetLoader to one digit's stake, but only when no winnings are pending. A right
    /// click uses the chip as a removal for this press only; the amount is restored at the end so
    /// the selected chip stays. For example, bal 100, holding[3] at 0 and chip 10 give holding[3]
    /// 10 and a shown balance of 90.
    /// </summary>
    public void LoadOnBet(int btnKey, bool rightClick)
    {
        
        if (winnerD.text == "0")
        {
            DefaultBtns();
            rft.enabled = false;
            var previousVal = AmountBetLoader;
            if (rightClick && AmountBetLoader > 0)
            {
                AmountBetLoader *= -1;
            }
            if (BetCondition(btnKey))
            {
                betClick.Play();
                // Temporary value; updateBalance below recomputes the shown balance from all
                // stakes.
                scoreD.text = (bal - holding[btnKey]).ToString();

                holding[btnKey] = AmountBetLoader + holding[btnKey] >= 0 ? AmountBetLoader + holding[btnKey] : 0;

                on[btnKey].text = holding[btnKey] + "";

                updateBalance();

            }
            else
            {
                // The same message is shown whichever BetCondition test failed.
                MessageDisplay.text = "Your Minimum Bet Should be 1";
            }
            AmountBetLoader = previousVal;
        }
        else
        {
            MessageDisplay.text = "Please Take Winning Amount To Bet Again";
        }
    }


    /// <summary>
    /// Freezes the current stakes into c_holding and sums them into c_balance. While
    /// ftRecentbetCounter is 2, the copy restored from SyncManager is kept instead.
    /// </summary>
    public void ConfirmBet()
    {
        if (SyncManager.Instance.ftRecentbetCounter != 2)
        {
            c_balance = 0;
            for (int i = 0; i < holding.Length; i++)
            {
                c_holding[i] = holding[i];
                c_balance = c_balance + c_holding[i];
            }
        }
        
    }

    /// <summary>
    /// The bet button has two jobs, chosen by betOkActive: with stakes placed it confirms and sends
    /// them, and with none placed it reloads the previous bet.
    /// </summary>
    public void betOk()
    {
        if (betOkActive)
        {
            rft.enabled = false;
            if (winnerD.text == "0")
            {

                // NetCheck must run first, so that SendBet has the BetOn strings and a nonzero
                // c_balance to send.
                NetCheck(u_name);
                SendBet();
            }
            else
            {
                MessageDisplay.text = "Please Take Winning Amount To Bet Again";
            }
        }
        else
        {
            PrevBet();
        }
    }
    /// <summary>
    /// Collects winnings at most once per round. The server request runs first. Only a non-null
    /// reply moves winnerFT into the balance and stores zero winnings, and takeValue is set only
    /// then, so a failed take can be retried.
    /// </summary>
    public void takeBtn()
    {
        if (takeValue == 0)
        {
            // A new request replaces any request still running.
            if (takeWinningsCoroutine != null)
                StopCoroutine(takeWinningsCoroutine);
            takeWinningsCoroutine = StartCoroutine(ins.UpdateUserInfo(u_name, (res) =>
            {
                if(res != null)
                {
                    onlineUpd = 1;
                    DefaultBtns();
                    rft.enabled = false;
                    takeValue = 1;
                    // ClearBet runs while winnerD still shows the old winnings, so the digits stay
                    // locked here. The betting window in Update unlocks them on a later frame.
                    ClearBet();

                    // winnerFT is parsed with int.Parse, so it must be a whole-number string. For
                    // example, bal 200 and winnerFT "90" give bal 290 and points "290".
                    bal = bal + int.Parse(PlayerPrefs.GetString("winnerFT"));
                    win = 0;
                    scoreD.text = bal + "";
                    winnerD.text = win + "";

                    PlayerPrefs.SetString("points", bal + "");
                    PlayerPrefs.SetString("winnerFT", winnerD.text);
                    PlayerPrefs.SetString("new_winnerFT", winnerD.text);
                    MessageDisplay.text = "  ";
                }
                else
                {
                    MessageDisplay.text = "Take not completed. Please try again.";
                }
                
            }));
            if (c1 != null)
                StopCoroutine(c1);
        }
        else
        {
            MessageDisplay.text = "  ";
        }
    }

    /// <summary>
    /// Detaches the SyncManager callbacks before the scene change. The chip is stored as a positive
    /// amount, so LoadBetOnButton reselects it without removal mode.
    /// </summary>
    public void ExitGame()
    {
        SyncManager.Instance.OnRetrieveErrorFT = null;
        SyncManager.Instance.GameResultR = null;

        SyncManager.Instance.ftBetLoaderAmount = AmountBetLoader < 0 ? AmountBetLoader * -1 : AmountBetLoader;
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Lights every digit that holds a stake. It never dims digits without a stake.
    /// </summary>
    public void CheckBet()
    {
        if (holding[0] != 0)
        {
            b0.GetComponent<Image>().overrideSprite = ab0;
        }
        
        if (holding[1] != 0)
        {
            b1.GetComponent<Image>().overrideSprite = ab1;
        }
        
        if (holding[2] != 0)
        {
            b2.GetComponent<Image>().overrideSprite = ab2;
        }
        
        if (holding[3] != 0)
        {
            b3.GetComponent<Image>().overrideSprite = ab3;
        }
        
        if (holding[4] != 0)
        {
            b4.GetComponent<Image>().overrideSprite = ab4;
        }
        
        if (holding[5] != 0)
        {
            b5.GetComponent<Image>().overrideSprite = ab5;
        }
        
        if (holding[6] != 0)
        {
            b6.GetComponent<Image>().overrideSprite = ab6;
        }
        
        if (holding[7] != 0)
        {
            b7.GetComponent<Image>().overrideSprite = ab7;
        }
        
        if (holding[8] != 0)
        {
            b8.GetComponent<Image>().overrideSprite = ab8;
        }
        
        if (holding[9] != 0)
        {
            b9.GetComponent<Image>().overrideSprite = ab9;
        }
    }

    /// <summary>
    /// Asks the server whether this session is still valid, with a 5 second timeout. A network
    /// error, HTTP error or empty reply is only logged. A status of "0", or a status that differs
    /// from the stored uniqid, loads scene 0.
    /// </summary>
    public IEnumerator LoginCheck(string u_name)
    {
        using (UnityWebRequest www = UnityWebRequest.Get(ConfigLoader.URL + "/login/check"))
        {
            www.SetRequestHeader(PersistanceManagerScript.headerkey, PersistanceManagerScript.token_Type + " " + PersistanceManagerScript.headerToken);
            www.timeout = 5;
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError || string.IsNullOrWhiteSpace(www.downloadHandler.text))
            {
                Debug.Log(www.error);
            }
            else
            {
                    JSONObject statusData = (JSONObject)JSON.Parse(www.downloadHandler.text);
                        
                if (statusData[0][0]["status"].Value == "0")
                {
                    SceneManager.LoadScene(0);
                }
                else if (statusData[0][0]["status"].Value != PlayerPrefs.GetString("uniqid"))
                {
                    SceneManager.LoadScene(0);
                }
            }
        }
    }

    /// <summary>
    /// Stops any check still running, so only one check runs at a time.
    /// </summary>
    public void login_C()
    {
        if (loginCheckCoroutine != null)
            StopCoroutine(loginCheckCoroutine);
        loginCheckCoroutine = StartCoroutine(LoginCheck(u_name));
    }

    /// <summary>
    /// Confirms the bet once per round, and only when no winnings are pending. It freezes the
    /// stakes, builds the BetOn strings, saves the shown balance (bal minus stakes) as points and
    /// locks every betting control. betOkValue stays 1 until LoadCycle.
    /// </summary>
    public void NetCheck(string u_name)
    {

        if (betOkValue != 1 && win == 0)
        {
            betOkValue = 1;

            ConfirmBet();

            for (int i = 0; i < c_holding.Length; i++)
            {
                if (c_holding[i] != 0)
                {
                    betValue[i] = c_holding[i];
                    betOnNum[i] = 0;
                }
            }

            BetOn0 = c_holding[0] + "";
            BetOn1 = c_holding[1] + "";
            BetOn2 = c_holding[2] + "";
            BetOn3 = c_holding[3] + "";
            BetOn4 = c_holding[4] + "";
            BetOn5 = c_holding[5] + "";
            BetOn6 = c_holding[6] + "";
            BetOn7 = c_holding[7] + "";
            BetOn8 = c_holding[8] + "";
            BetOn9 = c_holding[9] + "";

            // If the send later fails, betRollBack writes bal back over this value.
            PlayerPrefs.SetString("points", scoreD.text);

            NumButtonOff();
            BetOkBtn.interactable = false;
            TakeBtn.interactable = false;
            ClearBetBtn.interactable = false;
            cancelSpecificBtn.interactable = false;
            PrevBetBtn.interactable = false;
            if (c3 != null)
                StopCoroutine(c3);
        }
    }

    /// <summary>
    /// Any value of -1 or less leaves that part as it is. The reset at second 54 passes -1 for the
    /// wheel so that only the ball moves.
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

    private void rotateWheel(float speedW)
    {
        sr1.transform.Rotate(0, 0, speedW);
    }
    /// <summary>
    /// Called once per frame during the result phase, so the turn rate follows the frame rate.
    /// </summary>
    private void rotateSphere(float speedS)
    {
        mr.transform.Rotate(0, speedS, 0);
    }

    /// <summary>
    /// Each highlightChipN shows its own chip as active and the other seven as dim.
    /// </summary>
    private void highlightChip1()
    {
        buttonChip1.image.sprite = achips1;
        buttonChip5.image.sprite = dchips5;
        buttonChip10.image.sprite = dchips10;
        buttonChip50.image.sprite = dchips50;
        buttonChip100.image.sprite = dchips100;
        buttonChip500.image.sprite = dchips500;
        buttonChip1000.image.sprite = dchips1000;
        buttonChip5000.image.sprite = dchips5000;
    }

    private void highlightChip5()
    {
        buttonChip1.image.sprite = dchips1;
        buttonChip5.image.sprite = achips5;
        buttonChip10.image.sprite = dchips10;
        buttonChip50.image.sprite = dchips50;
        buttonChip100.image.sprite = dchips100;
        buttonChip500.image.sprite = dchips500;
        buttonChip1000.image.sprite = dchips1000;
        buttonChip5000.image.sprite = dchips5000;
    }

    private void highlightChip10()
    {
        buttonChip1.image.sprite = dchips1;
        buttonChip5.image.sprite = dchips5;
        buttonChip10.image.sprite = achips10;
        buttonChip50.image.sprite = dchips50;
        buttonChip100.image.sprite = dchips100;
        buttonChip500.image.sprite = dchips500;
        buttonChip1000.image.sprite = dchips1000;
        buttonChip5000.image.sprite = dchips5000;
    }

    private void highlightChip50()
    {
        buttonChip1.image.sprite = dchips1;
        buttonChip5.image.sprite = dchips5;
        buttonChip10.image.sprite = dchips10;
        buttonChip50.image.sprite = achips50;
        buttonChip100.image.sprite = dchips100;
        buttonChip500.image.sprite = dchips500;
        buttonChip1000.image.sprite = dchips1000;
        buttonChip5000.image.sprite = dchips5000;
    }

    private void highlightChip100()
    {
        buttonChip1.image.sprite = dchips1;
        buttonChip5.image.sprite = dchips5;
        buttonChip10.image.sprite = dchips10;
        buttonChip50.image.sprite = dchips50;
        buttonChip100.image.sprite = achips100;
        buttonChip500.image.sprite = dchips500;
        buttonChip1000.image.sprite = dchips1000;
        buttonChip5000.image.sprite = dchips5000;
    }

    private void highlightChip500()
    {
        buttonChip1.image.sprite = dchips1;
        buttonChip5.image.sprite = dchips5;
        buttonChip10.image.sprite = dchips10;
        buttonChip50.image.sprite = dchips50;
        buttonChip100.image.sprite = dchips100;
        buttonChip500.image.sprite = achips500;
        buttonChip1000.image.sprite = dchips1000;
        buttonChip5000.image.sprite = dchips5000;
    }

    private void highlightChip1000()
    {
        buttonChip1.image.sprite = dchips1;
        buttonChip5.image.sprite = dchips5;
        buttonChip10.image.sprite = dchips10;
        buttonChip50.image.sprite = dchips50;
        buttonChip100.image.sprite = dchips100;
        buttonChip500.image.sprite = dchips500;
        buttonChip1000.image.sprite = achips1000;
        buttonChip5000.image.sprite = dchips5000;
    }

    private void highlightChip5000()
    {
        buttonChip1.image.sprite = dchips1;
        buttonChip5.image.sprite = dchips5;
        buttonChip10.image.sprite = dchips10;
        buttonChip50.image.sprite = dchips50;
        buttonChip100.image.sprite = dchips100;
        buttonChip500.image.sprite = dchips500;
        buttonChip1000.image.sprite = dchips1000;
        buttonChip5000.image.sprite = achips5000;
    }

    /// <summary>
    /// balance is the sum of the stakes, and the shown balance is bal minus that sum. For example,
    /// bal 500 with stakes of 10 and 20 gives balance 30 and 470 shown.
    /// </summary>
    private void updateBalance()
    {
        balance = 0;
        for (int i = 0; i < holding.Length; i++)
        {
            balance = balance + holding[i];
        }
        scoreD.text = (bal - balance).ToString();
    }

    /// <summary>
    /// Handles the chip and betting keys first, then steps the round by the whole-second value of
    /// mt.myCoolTimer. Many steps test a single second, so they would run on every frame of that
    /// second; the happen, count, count1, GotRes and compareLT flags keep the one-off steps to a
    /// single run.
    /// </summary>
    public void Update()
    {
        //Handle keyboard events

        // chip keyboard handling
        if(Input.GetKeyUp(KeyCode.DownArrow))
        {
            // Down always returns to the 1 chip, or to -1 while in removal mode.
            highlightChip1();
            chips1();
        }
        // Steps one chip up along chipsKey and stays at 5000. Only positive amounts match, so in
        // removal mode no branch applies and the arrows do nothing.
        if(Input.GetKeyDown(KeyCode.RightArrow))
        {
            if(AmountBetLoader == 1)
            {
                highlightChip5();
                chips5();
            } else if(AmountBetLoader == 5)
            {
                highlightChip10();
                chips10();
            } else if(AmountBetLoader == 10)
            {
                highlightChip50();
                chips50();
            } else if(AmountBetLoader == 50)
            {
                highlightChip100();
                chips100();
            }
            else if(AmountBetLoader == 100)
            {
                highlightChip500();
                chips500();
            } else if(AmountBetLoader == 500)
            {
                highlightChip1000();
                chips1000();
            } else if(AmountBetLoader == 1000)
            {
                highlightChip5000();
                chips5000();
            } else if(AmountBetLoader == 5000)
            {
                highlightChip5000();
                chips5000();
            }
            
        }

        // Steps one chip down and stays at 1. Each branch sets the sprites itself before calling
        // the matching chipsN.
        if(Input.GetKeyDown(KeyCode.LeftArrow))
        {
            if(AmountBetLoader == 5000)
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
            } else if(AmountBetLoader == 1000)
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
            } else if(AmountBetLoader == 500)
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
            } else if(AmountBetLoader == 100)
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
            } else if(AmountBetLoader == 50)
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
            } else if(AmountBetLoader == 10)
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
            } else if(AmountBetLoader == 5)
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
            } else if(AmountBetLoader == 1)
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

        // Keyboard betting turns off once the bet is confirmed.
        if (betOkValue == 0 )
        {
            //##################0##################

            if ((Input.GetKeyUp(KeyCode.Alpha0) || Input.GetKeyUp(KeyCode.Keypad0)))
            {
                // Only seconds 11 to 54 accept keys; the same window guards every action key
                // below.
                if ((int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
                {
                    CheckBet();
                    b0.GetComponent<Image>().overrideSprite = ab0;

                    LoadOnBet(0, false);
                }
            }
            //##################1##################
            if ((Input.GetKeyUp(KeyCode.Alpha1) || Input.GetKeyUp(KeyCode.Keypad1)))
            {
                if ((int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
                {
                    CheckBet();
                    b1.GetComponent<Image>().overrideSprite = ab1;
                    LoadOnBet(1, false);
                }
            }
            //##################2##################
            if ((Input.GetKeyUp(KeyCode.Alpha2) || Input.GetKeyUp(KeyCode.Keypad2)))
            {
                if ((int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
                {
                    CheckBet();
                    b2.GetComponent<Image>().overrideSprite = ab2;
                    LoadOnBet(2, false);
                }
            }
            //##################3##################
            if ((Input.GetKeyUp(KeyCode.Alpha3) || Input.GetKeyUp(KeyCode.Keypad3)))
            {
                if ((int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
                {
                    CheckBet();
                    b3.GetComponent<Image>().overrideSprite = ab3;
                    LoadOnBet(3, false);
                }
            }
            //##################4##################
            if ((Input.GetKeyUp(KeyCode.Alpha4) || Input.GetKeyUp(KeyCode.Keypad4)))
            {
                if ((int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
                {
                    b4.GetComponent<Image>().overrideSprite = ab4;
                    LoadOnBet(4, false);
                }
            }
            //##################5##################
            if ((Input.GetKeyUp(KeyCode.Alpha5) || Input.GetKeyUp(KeyCode.Keypad5)))
            {
                if ((int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
                {
                    CheckBet();
                    b5.GetComponent<Image>().overrideSprite = ab5;
                    LoadOnBet(5, false);
                }
            }
            //##################6##################
            if ((Input.GetKeyUp(KeyCode.Alpha6) || Input.GetKeyUp(KeyCode.Keypad6)))
            {
                if ((int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
                {
                    CheckBet();
                    b6.GetComponent<Image>().overrideSprite = ab6;
                    LoadOnBet(6, false);
                }
            }
            //##################7##################
            if ((Input.GetKeyUp(KeyCode.Alpha7) || Input.GetKeyUp(KeyCode.Keypad7)))
            {
                if ((int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
                {
                    CheckBet();
                    b7.GetComponent<Image>().overrideSprite = ab7;
                    LoadOnBet(7, false);
                }
            }
            //##################8##################
            if ((Input.GetKeyUp(KeyCode.Alpha8) || Input.GetKeyUp(KeyCode.Keypad8)))
            {
                if ((int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
                {
                    CheckBet();
                    b8.GetComponent<Image>().overrideSprite = ab8;
                    LoadOnBet(8, false);
                }
            }
            //##################9##################
            if ((Input.GetKeyUp(KeyCode.Alpha9) || Input.GetKeyUp(KeyCode.Keypad9)))
            {
                if ((int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
                {
                    CheckBet();
                    b9.GetComponent<Image>().overrideSprite = ab9;
                    LoadOnBet(9, false);
                }
            }

            //backspace ClearBet
            if (Input.GetKeyUp(KeyCode.Backspace))
            {
                if ((int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
                {
                    // Shows the clear button as pressed and the other action buttons as idle.
                    ClearBetBtn.GetComponent<Image>().overrideSprite = aclear;
                    BetOkBtn.GetComponent<Image>().overrideSprite = dbet;
                    TakeBtn.GetComponent<Image>().overrideSprite = dtake;
                    PrevBetBtn.GetComponent<Image>().overrideSprite = dclear;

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

                    ClearBet();
                }
            }

            //Space btn to take
            if (Input.GetKeyUp(KeyCode.Space))
            {
                if ((int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
                {
                    ClearBetBtn.GetComponent<Image>().overrideSprite = dclear;
                    BetOkBtn.GetComponent<Image>().overrideSprite = dbet;
                    TakeBtn.GetComponent<Image>().overrideSprite = atake;
                    PrevBetBtn.GetComponent<Image>().overrideSprite = dclear;

                    // Unconfirmed stakes are cleared before the take is requested.
                    ClearBet();
                    takeBtn();
                    CheckBet();
                }
            }

            //enter bet
            if (Input.GetKeyUp(KeyCode.KeypadEnter))
            {
                if ((int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
                {
                    ClearBetBtn.GetComponent<Image>().overrideSprite = dclear;
                    BetOkBtn.GetComponent<Image>().overrideSprite = abet;
                    TakeBtn.GetComponent<Image>().overrideSprite = dtake;
                    PrevBetBtn.GetComponent<Image>().overrideSprite = dclear;

                    // Confirms the stakes, or loads the previous bet when none are placed, then
                    // sets the button sprite back.
                    betOk();

                    BetOkBtn.GetComponent<Image>().overrideSprite = dbet;

                }
            }

            //Prev Bet
            if (Input.GetKeyUp(KeyCode.RightControl) || Input.GetKeyUp(KeyCode.LeftControl))
            {
                if ((int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 55)
                {
                    ClearBetBtn.GetComponent<Image>().overrideSprite = dclear;
                    BetOkBtn.GetComponent<Image>().overrideSprite = dbet;
                    TakeBtn.GetComponent<Image>().overrideSprite = dtake;
                    PrevBetBtn.GetComponent<Image>().overrideSprite = aclear;
                    // Applies the previous bet, if the shown balance covers it.
                    PrevBet();
                }
            }
        }

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Escape leaves the game in any phase, including during a spin.
            ExitGame();
        }

        // The timeout is set again every frame so the screen never
        // dims during a round.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Refreshed every frame, so the button label always follows the current balance.
        setBetOkText();

        //solves cant bet issue

        if ((int)mt.myCoolTimer == 1 && GotRes == 1)
        {
            if (c4 != null)
                StopCoroutine(c4);
            if (c5 != null)
                StopCoroutine(c5);
            // GotRes keeps this step to one frame per round.
            GotRes = 0;
        }

        if ((int)mt.myCoolTimer == 54 || (int)mt.myCoolTimer == 44 || (int)mt.myCoolTimer == 34
            || (int)mt.myCoolTimer == 24 || (int)mt.myCoolTimer == 14)
        {
            // The break makes the loop run at most once, so it works as an if on count.
            while (count == 0)
            {
                login_C();
                count++;
                break;
            }
            if (c6 != null)
                StopCoroutine(c6);
        }

        if ((int)mt.myCoolTimer == 52 || (int)mt.myCoolTimer == 43 || (int)mt.myCoolTimer == 33
            || (int)mt.myCoolTimer == 23 || (int)mt.myCoolTimer == 13)
        {
            // Re-arms the session check for its next second.
            count = 0;
        }

        //while result
        if ((int)mt.myCoolTimer > 54)
        {
            
            // No confirmed stake and no winnings means this round was played without a bet.
            if (c_balance == 0 && win == 0)
            {
                MessageDisplay.text = "This is Demo Game Because You don't Press BetOk button";
            }
            else if (win == 0)
            {

            }
            else
            {
                MessageDisplay.text = "Please Take Winning Amount to Bet Again";
            }
            // Every betting control stays locked for the whole result phase.
            NumButtonOff();
            TakeBtn.interactable = false;
            BetOkBtn.interactable = false;
            ClearBetBtn.interactable = false;
            cancelSpecificBtn.interactable = false;
            PrevBetBtn.interactable = false;

            rotateSphere(-6);
        }        
        // Runs once after each reset. It compares tempFTL with ltFT, logs both when they are
        // equal, and otherwise copies ltFT into tempFTL.
        if((int)mt.myCoolTimer == 52 && compareLT)
        {
            if(PlayerPrefs.GetString("tempFTL")==PlayerPrefs.GetString("ltFT"))
            {
                Debug.LogError(PlayerPrefs.GetString("tempFTL"));
                Debug.LogError(PlayerPrefs.GetString("ltFT"));
            }
            else
            {              
                PlayerPrefs.SetString("tempFTL", PlayerPrefs.GetString("ltFT"));
            }
            compareLT = false;
        }
        // Start of a new round: unlocks the controls, sets the ball to its stored angle, shows the
        // result and reloads the round state.
        if ((int)mt.myCoolTimer == 54)
        {
            if (happen == 1)
            {
                MessageDisplay.text = " ";
                ChipsOn();
                TakeBtn.interactable = true;
                BetOkBtn.interactable = true;
                ClearBetBtn.interactable = true;
                cancelSpecificBtn.interactable = true;
                PrevBetBtn.interactable = true;
                Wheel_Ball(float.Parse(PlayerPrefs.GetString("b_a_ft")), -1f);
                // ResultDisplay runs before LoadCycle, and LoadCycle then re-reads win and winnerD
                // from PlayerPrefs. Those values therefore end up as stored, not as ResultDisplay
                // computed them.
                ResultDisplay();
                LoadCycle();
                happen = 0;
                if (winnerD.text == "0")
                {
                    ClearBet();
                }

                compareLT = true;
            }

            // Re-arms the spin that FixedUpdate starts once the timer passes 54.
            spinWheelFlag = true;
        }

        // From 11 to 52 the controls are unlocked on every frame until the bet is confirmed.
        if ((int)mt.myCoolTimer > 10 && (int)mt.myCoolTimer < 53)
        {            
            if (betOkValue != 1)
            {
                NumButtonOn();
                BetOkBtn.interactable = true;
                TakeBtn.interactable = true;
                ClearBetBtn.interactable = true;
                cancelSpecificBtn.interactable = true;
                PrevBetBtn.interactable = true;
                ChipsOn();
            }

            // Runs once per round, on the first frame of this window after bet close set onlineUpd
            // to 0.
            if (onlineUpd == 0)
            {
                if (takeWinningsCoroutine != null)
                    StopCoroutine(takeWinningsCoroutine);                
                onlineUpd = 1;
            }            
        }

        // Bet close. Stakes not yet confirmed are confirmed now, provided no winnings are pending.
        // SendBet is called on every frame of this second but sends only once, because of happen1.
        if ((int)mt.myCoolTimer == 10)
        {
            DefaultBtns();
            while (count1 == 0)
            {
                MessageDisplay.text = "Bet time Over !!";
                NetCheck(u_name);
                count1++;
                break;
            }
            SendBet();
            happen = 1;
            onlineUpd = 0;
        }
        
        if ((int)mt.myCoolTimer == 53 && happen == 0)
        {
            // Returns happen to 1 after the reset at 54, ready for the next round.
            happen = 1;
        }
    }
    /// <summary>
    /// Posts the confirmed stakes once per round, only when the confirmed total is nonzero and
    /// ftRecentbetCounter is not 2. A null reply rolls the stakes back and blinks the message; any
    /// other reply makes this bet the previous bet.
    /// </summary>
    private void SendBet()
    {
        if (c_balance != 0 && happen1 == 0 && SyncManager.Instance.ftRecentbetCounter!=2)
        {
            StartCoroutine(ins.SendBetValue(u_name, BetOn0, BetOn1, BetOn2, BetOn3, BetOn4, BetOn5, BetOn6, BetOn7, BetOn8, BetOn9,
               (res) =>
               {
                   if (res == null)
                   {                     
                       MessageDisplay.text = $"BET NOT ACCEPTED.BALANCE REVERSE.PREVIOUS BALANCE : {bal}";
                       betRollBack();
                       StartCoroutine(blinkDisplay(5));
                   }
                   else
                   {                      
                       MessageDisplay.text = "BET ACCEPTED";                       
                       PrevBetLoad();
                   }
               }));
                // Counted when the request starts, not when it answers, so the frames before the
                // reply do not send again.
                happen1 = happen1 + 1;
        }        
    }

    /// <summary>
    /// Toggles the message text every half second. 5 seconds gives 10 toggles, an even number, so
    /// the text ends as it began.
    /// </summary>
    private IEnumerator blinkDisplay(float secs)
    {
        while (secs > 0)
        {
            secs -= 0.5f;
            MessageDisplay.textComponent.enabled = !MessageDisplay.textComponent.enabled;
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Undoes a rejected bet: points goes back to the balance from before NetCheck saved bal minus
    /// stakes, and the stakes are emptied.
    /// </summary>
    private void betRollBack()
    {
        PlayerPrefs.SetString("points", bal.ToString());
        clearBetOnly();
    }

    /// <summary>
    /// Reads the winning digit and this round's win from PlayerPrefs, shows the win message or
    /// clears the stakes, and adds the win to the winnings shown. res_ft must be a whole number and
    /// new_winnerFT a number.
    /// </summary>
    public void ResultDisplay()
    {        
        WheelResult = int.Parse(PlayerPrefs.GetString("res_ft"));
        print(WheelResult);
        newWinner = double.Parse(PlayerPrefs.GetString("new_winnerFT"));

        if (newWinner > 0)
        {
            winSound.Play();
            MessageDisplay.text = "Congratulations You Win!! Please Take to bet again.";
        }
        else
        {
            // A negative stored value is treated as no win.
            newWinner = 0;
            MessageDisplay.text = " ";
            ClearBet();
        }

        winnerD.text = (win + newWinner) + "";

        if (newWinner == 0 && win != 0)
        {
            MessageDisplay.text = "Please Take amount to bet Again";
        }

        // The new win is stored as winnerFT, and the confirmed bet dropped, only when a bet was
        // confirmed this round.
        if (c_balance != 0)
        {
            PlayerPrefs.SetString("winnerFT", newWinner + "");
            clearNewWinner();
        }

        PlayerPrefs.SetString("betVal", "0");
        // Every result ends removal mode.
        TrashDefaultState();
    }

    /// <summary>
    /// Shows the second as two digits, so 7 shows as "00:07", together with the total currently
    /// staked.
    /// </summary>
    public void OnGUI()
    {
        FTtimerDisplay.text = "00:" + ((int)mt.myCoolTimer).ToString("00");
        balanceD.text = balance + "";
    }

    /// <summary>
    /// Lets FixedUpdate start the spin only once per result phase.
    /// </summary>
    private bool spinWheelFlag = true;
    /// <summary>
    /// Starts the spin on the first physics step after the timer passes 54, then lowers the flag
    /// until the reset at 54.
    /// </summary>
    private void FixedUpdate()
    {
        if ((int)mt.myCoolTimer > 54 && spinWheelFlag==true)
        {
            StartCoroutine(SpinTheWheel());
            spinWheelFlag = false;
        }
    }

    /// <summary>
    /// Turns the wheel over 5 seconds along the first animation curve and ends at the stored angle
    /// w_a_ft.
    /// </summary>
    IEnumerator SpinTheWheel()
    {
        float time = 5f;
        float timer = 0;
        spinning = true;        
        float maxAngle = 1080f;
        float startAngle = sr1.transform.eulerAngles.z;

        // For example, a start of 30 and a target of 90 give maxAngle -1110. If the curve ends at
        // 1, the last angle is -1020 and z is -990, which is 90 minus three full turns.
        maxAngle = -maxAngle - startAngle;

        var animationCurveNumber = 0;

        while (timer < time)
        {
            //to calculate angle
            float angle = (maxAngle + float.Parse(PlayerPrefs.GetString("w_a_ft"))) * animationCurves[animationCurveNumber].Evaluate(timer / time);
            // The curve value scales the whole turn, so the curve's shape sets how the wheel
            // speeds up and slows down.
            sr1.transform.eulerAngles = new Vector3(0, 0, angle + startAngle);
            timer += Time.deltaTime;
            yield return 0;
        }
        // The loop stops on time rather than on angle, so the last frame may fall short of the
        // target; this line sets the exact stored angle.
        sr1.transform.eulerAngles = new Vector3(0, 0, float.Parse(PlayerPrefs.GetString("w_a_ft")));
        spinning = false;
    }
    
    /// <summary>
    /// "Bet Ok" while any stake is placed and "Prev Bet" otherwise. betOk uses the same flag to
    /// pick its action.
    /// </summary>
    private void setBetOkText()
    {
        if (balance > 0)
        {
            betOkActive = true;
        }
        else
        {
            betOkActive = false;
        }
        string txt = betOkActive? "Bet Ok" : "Prev Bet";
        BetOkBtn.GetComponentInChildren<Text>().text = txt;
    }

    /// <summary>
    /// Fetches the balance with a 5 second timeout. On success it stores points, tempBal and
    /// winnerFT from the first entry of the first element and passes on the reply text; on failure
    /// it passes null.
    /// </summary>
    public IEnumerator GetUserBal(string username, Action<string> success)
    {
        using (UnityWebRequest www = UnityWebRequest.Get(ConfigLoader.URL + "/bal"))
        {
            www.SetRequestHeader(PersistanceManagerScript.headerkey, PersistanceManagerScript.token_Type + " " + PersistanceManagerScript.headerToken);
            www.timeout = 5;
            www.useHttpContinue = false;
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError || string.IsNullOrWhiteSpace(www.downloadHandler.text))
            {
                Debug.Log(www.error);
                success?.Invoke(null);
            }
            else
            {
                Debug.Log(www.downloadHandler.text);

                JSONObject userData = (JSONObject)JSON.Parse(www.downloadHandler.text);

                PlayerPrefs.SetString("points", userData[0][0]["points"].Value);
                PlayerPrefs.SetString("tempBal", userData[0][0]["tempBal"].Value);
                PlayerPrefs.SetString("winnerFT", userData[0][0]["winnerFT"].Value);
                success?.Invoke(www.downloadHandler.text);
            }
        }
    }

    /// <summary>
    /// Restores state that SyncManager kept across the scene change: the chip, the previous bet
    /// and, when the counter is 2, the bet confirmed last time.
    /// </summary>
    private void LoadBetOnButton()
    {
        // ExitGame stored the chip as a positive amount, so the chip is always reselected in
        // adding mode.
        chips(SyncManager.Instance.ftBetLoaderAmount);
        if (SyncManager.Instance.ftCHolding != null && SyncManager.Instance.ftCHolding.Length > 0)
        {
            prev_b = (double[])SyncManager.Instance.ftCHolding.Clone();
            prev_total = prev_b.Sum();

            /*
             * Persisting previous BetState
             */
            if (SyncManager.Instance.ftRecentbetCounter == 1 && win > 0)
            {
                // With counter 1 and winnings pending, the shared stakes are only shown.
                DisplayBet();
            }

            /*
             * Persisting bet which haven't get exceuted or completd in last round
             */

            if (SyncManager.Instance.ftRecentbetCounter == 2)
            {
                // With counter 2, the shared stakes become both the current and the confirmed bet,
                // and NetCheck locks them again. SendBet skips while the counter is 2, so nothing
                // is sent again.
                c_holding = (double[])SyncManager.Instance.ftCHolding.Clone();
                holding = (double[])SyncManager.Instance.ftCHolding.Clone();
                DisplayBet();
                NetCheck(u_name);
            }
        }
    }

    /// <summary>
    /// Shows the shared stakes and sets c_balance and balance to their total. holding is not
    /// changed here, so the shown balance is not recomputed.
    /// </summary>
    private void DisplayBet()
    {
        double total = 0;
        for (int i = 0; i < SyncManager.Instance.ftCHolding.Length; i++)
        {
            total = total + SyncManager.Instance.ftCHolding[i];
            on[i].text = SyncManager.Instance.ftCHolding[i] == 0 ? string.Empty : $"{SyncManager.Instance.ftCHolding[i]}";
        }
        balanceD.text = $"{total}";
        c_balance = total;
        balance = total;
    }
}
