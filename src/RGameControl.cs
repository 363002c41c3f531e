using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The Roulette table's round: stakes on the MaskButtons spots, confirmed and sent at second 10 as
/// one stake a number, the wheel spin and the result at 54, and the take.
/// </summary>
public class RGameControl : MonoBehaviour
{
    public int happen = 1;
    public int happen1 = 0;
    public int count1 = 0;
    public double c_balance = 0;
    public double AmountBetLoader = 1;
    public double bal;
    public double win;
    public double balance = 0;
    public double betOkValue = 0;
    public double takeValue = 0;
    public double newWinner;
    public string u_name;
    public myTimer mt;
    public UpdateDB_R ins;
    public MaskButtons maskButtons;
    public RCheckNetwork checkNetwork;
    public InputField RtimerDisplay, MessageDisplay, scoreD, winnerD, balanceD;
    public AudioSource betClick, contBetClick;
    public SpriteRenderer sr1;
    public MeshRenderer mr;
    public Button ClearBetBtn, BetOkBtn, TakeBtn;
    /// <summary>
    /// The working stake of each spot, by MaskButtons key.
    /// </summary>
    private Dictionary<string, double> holding = new Dictionary<string, double>();
    /// <summary>
    /// The confirmed stakes spread a number, in SendBetValue's order: on00, on0 ... on36.
    /// </summary>
    private double[] betOn = new double[38];
    private bool spinWheelFlag = true;

    public void Awake()
    {
        Wheel_Ball(float.Parse(PlayerPrefs.GetString("b_a_r")), float.Parse(PlayerPrefs.GetString("w_a_r")));
        u_name = PersistanceManagerScript.Instance.user_session;
    }

    public void Start()
    {
        Load();
        SyncManager.Instance.OnRetrieveErrorR = (data) =>
        {
            checkNetwork.setOffline();
        };
    }

    /// <summary>
    /// Reloads points and winnings from PlayerPrefs ("new_winnerR" when above zero, else
    /// "winnerR") and resets the round's flags and stakes.
    /// </summary>
    public void Load()
    {
        bal = double.Parse(PlayerPrefs.GetString("points"));
        scoreD.text = bal + "";
        string Win = PlayerPrefs.GetString("new_winnerR");
        win = double.Parse(double.Parse(Win) > 0 ? Win : PlayerPrefs.GetString("winnerR"));
        winnerD.text = win + "";

        BetOkBtn.interactable = true;
        TakeBtn.interactable = true;
        ClearBetBtn.interactable = true;

        happen1 = 0;
        count1 = 0;
        betOkValue = 0;
        takeValue = 0;
        newWinner = 0;
        holding.Clear();
    }

    /// <summary>
    /// The numbers a MaskButtons key covers, with -1 standing for "00", so n + 1 is the number's
    /// place in SendBetValue. The table's rows are 1-2-3 ... 34-35-36.
    /// </summary>
    public static int[] Covers(string key)
    {
        var all = Enumerable.Range(1, 36);
        int i, a;
        if (key == "00") return new[] { -1 };
        if (int.TryParse(key, out i)) return new[] { i };
        switch (key)
        {
            case "f12": case "s12": case "t12": return Enumerable.Range(1 + 12 * "fst".IndexOf(key[0]), 12).ToArray();
            case "even": return all.Where(n => n % 2 == 0).ToArray();
            case "odd": return all.Where(n => n % 2 == 1).ToArray();
            case "red": return all.Where(IsRed).ToArray();
            case "black": return all.Where(n => !IsRed(n)).ToArray();
        }
        // Halves ("1_18", "19_36") run one by one, columns ("1_34", "2_35", "3_36") in steps of 3.
        if (key.Contains("_"))
        {
            a = int.Parse(key.Split('_')[0]);
            int step = int.Parse(key.Split('_')[1]) - a == 33 ? 3 : 1;
            return Enumerable.Range(0, step == 3 ? 12 : 18).Select(k => a + k * step).ToArray();
        }
        // Combinations: the group size, the spot's index, then "c".
        i = int.Parse(key.Substring(1, key.Length - 2));
        switch (key[0])
        {
            case '2':
                if (i == 58) return new[] { 0, 1 };
                if (i == 59) return new[] { 0, -1 };
                if (i == 60) return new[] { -1, 3 };
                // 1-11 down the third column, 12-22 down the second, 23-33 down the first.
                if (i <= 33) { a = 3 * ((i - 1) % 11) + 3 - (i - 1) / 11; return new[] { a, a + 3 }; }
                // 34-45 across each row between the second and third column, 46-57 between the first and second.
                a = 3 * ((i - 34) % 12) + (i <= 45 ? 2 : 1);
                return new[] { a, a + 1 };
            case '3':
                if (i == 25) return new[] { 0, 1, 2 };
                if (i == 26) return new[] { 0, -1, 2 };
                if (i == 27) return new[] { -1, 2, 3 };
                return Enumerable.Range(3 * i - 2, 3).ToArray();
            case '4':
                a = i <= 11 ? 3 * i - 1 : 3 * (i - 11) - 2;
                return new[] { a, a + 1, a + 3, a + 4 };
            default:
                return Enumerable.Range(3 * i - 2, 6).ToArray();
        }
    }

    /// <summary>
    /// Odd numbers are red in 1-10 and 19-28, even ones in 11-18 and 29-36.
    /// </summary>
    private static bool IsRed(int n) { return (n <= 10 || (n >= 19 && n <= 28)) == (n % 2 == 1); }

    private Text SpotText(string key) { return maskButtons.GetAllButtons()[key].GetComponentInChildren<Text>(); }

    private void SpotsOn(bool on)
    {
        foreach (var b in maskButtons.GetAllButtons().Values)
        {
            b.interactable = on;
        }
    }

    public void chips(double value)
    {
        AmountBetLoader = value;
        Debug.Log(AmountBetLoader);
    }

    /// <summary>
    /// As in Fun Target: the shown balance must cover the chip and be above zero, and the spot's
    /// stake may not go below zero.
    /// </summary>
    private bool BetCondition(double stake) { return double.Parse(scoreD.text) >= AmountBetLoader && double.Parse(scoreD.text) > 0 && AmountBetLoader + stake >= 0; }

    /// <summary>
    /// Adds the chip to one spot, or takes it off on right click. RBetHandler plays the sounds.
    /// </summary>
    public void LoadOnBet(string key, bool rightClick)
    {
        if (winnerD.text == "0")
        {
            var previousVal = AmountBetLoader;
            if (rightClick && AmountBetLoader > 0)
            {
                AmountBetLoader *= -1;
            }
            double stake;
            holding.TryGetValue(key, out stake);
            if (BetCondition(stake))
            {
                holding[key] = AmountBetLoader + stake >= 0 ? AmountBetLoader + stake : 0;
                SpotText(key).text = holding[key] + "";
                updateBalance();
            }
            else
            {
                MessageDisplay.text = "Your Minimum Bet Should be 1";
            }
            AmountBetLoader = previousVal;
        }
        else
        {
            MessageDisplay.text = "Please Take Winning Amount To Bet Again";
        }
    }

    public void OnlyClearBet()
    {
        holding.Clear();
        foreach (var b in maskButtons.GetAllButtons().Values)
        {
            b.GetComponentInChildren<Text>().text = string.Empty;
        }
        updateBalance();
    }

    /// <summary>
    /// balance is the total staked, and the shown score is what remains of the points.
    /// </summary>
    private void updateBalance()
    {
        balance = holding.Values.Sum();
        scoreD.text = (bal - balance).ToString();
        balanceD.text = balance + "";
    }

    /// <summary>
    /// Confirms the round's bet once, not while winnings wait: spreads each spot's stake evenly
    /// over the numbers it covers, saves the shown balance as "points" and locks the table.
    /// </summary>
    public void ConfirmBet()
    {
        if (betOkValue != 1 && win == 0)
        {
            betOkValue = 1;
            c_balance = 0;
            betOn = new double[38];
            foreach (var h in holding)
            {
                c_balance = c_balance + h.Value;
                var nums = Covers(h.Key);
                foreach (var n in nums)
                {
                    betOn[n + 1] += h.Value / nums.Length;
                }
            }
            PlayerPrefs.SetString("points", scoreD.text);

            SpotsOn(false);
            BetOkBtn.interactable = false;
            TakeBtn.interactable = false;
            ClearBetBtn.interactable = false;
        }
    }

    public void betOk()
    {
        if (winnerD.text != "0")
        {
            MessageDisplay.text = "Please Take Winning Amount To Bet Again";
        }
        else if (balance > 0)
        {
            ConfirmBet();
            SendBet();
        }
    }

    /// <summary>
    /// Sends the confirmed stakes once a round (happen1). A refused bet rolls the points back.
    /// </summary>
    private void SendBet()
    {
        if (c_balance != 0 && happen1 == 0)
        {
            var s = Array.ConvertAll(betOn, v => v + "");
            StartCoroutine(ins.SendBetValue(s[0], s[1], s[2], s[3], s[4], s[5], s[6], s[7], s[8], s[9], s[10], s[11], s[12],
                s[13], s[14], s[15], s[16], s[17], s[18], s[19], s[20], s[21], s[22], s[23], s[24], s[25], s[26],
                s[27], s[28], s[29], s[30], s[31], s[32], s[33], s[34], s[35], s[36], s[37],
               (res) =>
               {
                   if (res == null)
                   {
                       MessageDisplay.text = $"BET NOT ACCEPTED.BALANCE REVERSE.PREVIOUS BALANCE : {bal}";
                       betRollBack();
                   }
                   else
                   {
                       MessageDisplay.text = "BET ACCEPTED";
                   }
               }));
            happen1 = happen1 + 1;
        }
    }

    private void betRollBack()
    {
        PlayerPrefs.SetString("points", bal.ToString());
        OnlyClearBet();
    }

    /// <summary>
    /// Adds the stored "winnerR" to the points once the server has the take.
    /// </summary>
    public void takeBtn()
    {
        if (takeValue == 0)
        {
            ins.uname = u_name;
            StartCoroutine(ins.UpdateUserInfo((res) =>
            {
                if (res != null)
                {
                    takeValue = 1;
                    OnlyClearBet();
                    bal = bal + double.Parse(PlayerPrefs.GetString("winnerR"));
                    win = 0;
                    scoreD.text = bal + "";
                    winnerD.text = win + "";

                    PlayerPrefs.SetString("points", bal + "");
                    PlayerPrefs.SetString("winnerR", winnerD.text);
                    PlayerPrefs.SetString("new_winnerR", winnerD.text);
                    MessageDisplay.text = "  ";
                }
                else
                {
                    MessageDisplay.text = "Take not completed. Please try again.";
                }
            }));
        }
        else
        {
            MessageDisplay.text = "  ";
        }
    }

    public void ExitGame()
    {
        SyncManager.Instance.OnRetrieveErrorR = null;
        SyncManager.Instance.GameResultR = null;
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// A negative angle means "leave this part as it is".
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
    /// "winnerR" is overwritten only when a bet was confirmed this round.
    /// </summary>
    public void ResultDisplay()
    {
        Debug.Log("Result : " + PlayerPrefs.GetString("res_r"));
        newWinner = double.Parse(PlayerPrefs.GetString("new_winnerR"));

        if (newWinner > 0)
        {
            MessageDisplay.text = "Congratulations You Win!! Please Take to bet again.";
        }
        else
        {
            newWinner = 0;
            MessageDisplay.text = " ";
            OnlyClearBet();
        }

        winnerD.text = (win + newWinner) + "";

        if (newWinner == 0 && win != 0)
        {
            MessageDisplay.text = "Please Take amount to bet Again";
        }

        if (c_balance != 0)
        {
            PlayerPrefs.SetString("winnerR", newWinner + "");
            c_balance = 0;
        }
    }

    /// <summary>
    /// Spins the wheel three full turns backwards and eases it onto "w_a_r" over 5 seconds.
    /// </summary>
    IEnumerator SpinTheWheel()
    {
        float time = 5f;
        float timer = 0;
        float startAngle = sr1.transform.eulerAngles.z;
        float maxAngle = -1080f - startAngle;

        while (timer < time)
        {
            float k = timer / time;
            float angle = (maxAngle + float.Parse(PlayerPrefs.GetString("w_a_r"))) * k * k * (3 - 2 * k);
            sr1.transform.eulerAngles = new Vector3(0, 0, angle + startAngle);
            timer += Time.deltaTime;
            yield return 0;
        }
        sr1.transform.eulerAngles = new Vector3(0, 0, float.Parse(PlayerPrefs.GetString("w_a_r")));
    }

    public void Update()
    {
        int t = (int)mt.myCoolTimer;
        RtimerDisplay.text = "00:" + t.ToString("00");

        //while result
        if (t > 54)
        {
            if (c_balance == 0 && win == 0)
            {
                MessageDisplay.text = "This is Demo Game Because You don't Press BetOk button";
            }
            else if (win != 0)
            {
                MessageDisplay.text = "Please Take Winning Amount to Bet Again";
            }
            SpotsOn(false);
            TakeBtn.interactable = false;
            BetOkBtn.interactable = false;
            ClearBetBtn.interactable = false;

            mr.transform.Rotate(0, -6, 0);
            if (spinWheelFlag)
            {
                StartCoroutine(SpinTheWheel());
                spinWheelFlag = false;
            }
        }

        // happen makes the result run once; it is set back to 1 at second 53 or at second 10.
        if (t == 54)
        {
            if (happen == 1)
            {
                MessageDisplay.text = " ";
                Wheel_Ball(float.Parse(PlayerPrefs.GetString("b_a_r")), -1f);
                ResultDisplay();
                Load();
                happen = 0;
            }
            spinWheelFlag = true;
        }

        if (t > 10 && t < 53 && betOkValue != 1)
        {
            SpotsOn(winnerD.text == "0");
            BetOkBtn.interactable = true;
            TakeBtn.interactable = true;
            ClearBetBtn.interactable = true;
        }

        if (t == 10)
        {
            if (count1 == 0)
            {
                MessageDisplay.text = "Bet time Over !!";
                ConfirmBet();
                count1++;
            }
            SendBet();
            happen = 1;
        }

        if (t == 53 && happen == 0)
        {
            happen = 1;
        }
    }
}
