/*
 * Drives one player's side of a twelve-slot betting round, paced by the shared
 * TSDataManager.Instance.Timer. Update notices each new second, and NextUpdate fires the timed
 * steps: closing bets at 10 or above 55, sending at 10, showing results at 54, re-arming per-round
 * flags at 53, plus periodic login checks. Stakes build up in bet[], are mirrored as button labels
 * and are debited from totalBalance locally until SendBet posts them through TitliDBManager.
 * Results arrive through SyncManager's GameResultTS callback and are read from PlayerPrefs. While
 * any winning is pending, betting is blocked until TakeWinning succeeds, and a lost connection
 * gets three reconnect attempts before ExitGame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using SimpleJSON;
using UnityEngine.UI;

public class NewTitliGameControl : MonoBehaviour
{
    public Button[] betBtns = new Button[12];
    public Button[] splitBetBtns = new Button[6];
    public Button[] quadBetBtns = new Button[5];
    public GameObject[] displayStateObjects = new GameObject[5];
   
    public GameObject lastData;
    private Sprite[] lastSprite = new Sprite[12];
    /// <summary>
    /// Stake per slot, indexed 0 to 11 like betBtns; SendBet posts the slots in this order.
    /// </summary>
    private double[] bet = new double[12];

    private GameObject[] objs;

    /// <summary>
    /// Copy of the last accepted bet, replayed by the bet_prev action.
    /// </summary>
    private double[] prevBet = new double[12];
    public Text message;
    private double totalBalance;
    private double totalBet;
    private double winAmt;
    /// <summary>
    /// Winnings from earlier rounds that have not been taken yet. A non-zero value here or in
    /// winAmt blocks new bets.
    /// </summary>
    private double previousWinAmt;

    /// <summary>
    /// Indices of the recent results; each value is used as an index into lastSprite.
    /// </summary>
    private int[] last5Data = new int[5];

    /// <summary>
    /// Last timer second handled. Update compares it with the shared timer so that each second is
    /// processed once.
    /// </summary>
    private int localTimer;
    private enum DisplayStates { score, timer, bet, winner, last }
    /// <summary>
    /// Reconnect attempts left. It is refilled to 3 only when a new second is processed while
    /// connected.
    /// </summary>
    private int connAttempt = 3;


    public AudioSource betClickSound;
    public AudioSource winSound;
    public Button specificBetcancel;
    private SpecifiBetCancel specificBet;
    SpinWheel spinWheel;



    /// <summary>
    /// Once-per-round guards for the timed steps in NextUpdate, all re-armed together by
    /// InitializeFlags.
    /// </summary>
    private bool sendBetFlag = true;
    private bool getGameResultFlag = true;
    private bool displayResultFlag = true;
    private bool betTimeOverFlag = true;

    private bool isConnected = true;

    /// <summary>
    /// True during a reconnect coroutine's three-second window, so Update does not start another
    /// one.
    /// </summary>
    bool loadingConnection = false;

    /// <summary>
    /// Set at a second divisible by 22 and consumed at the next second above 10 divisible by 21.
    /// For example, it is set at 44 and the check runs at 42, then set at 22 and run at 21.
    /// </summary>
    bool loginCheckFlag = false;

    #region service calls
        /// <summary>
        /// Loads the round outcome that SyncManager has stored in PlayerPrefs: the new winning, the
        /// balance, the result index, the wheel angle and the space-separated recent results. Each
        /// Parse throws if its key is missing or not numeric. It then marks the connection good and
        /// invokes s with succ; the GameResultTS hook passes null for s, so only the Start call
        /// gets a callback.
        /// </summary>
        public void OnGameResult(Action<String> s,string succ = null)
        {

        winAmt = double.Parse(PlayerPrefs.GetString("new_winnerTS"));

        totalBalance = double.Parse(PlayerPrefs.GetString("points"));

        TSDataManager.Instance.GameResult =int.Parse( PlayerPrefs.GetString("res_ts"));
        TSDataManager.Instance.SphereAngle =float.Parse( PlayerPrefs.GetString("b_a_ts"));

        string[] lastResults = PlayerPrefs.GetString("ltTS").Split(' ');

        // The stored string must hold at most as many tokens as last5Data has slots, one result
        // per slot, in stored order.
        for (int i = 0; i < lastResults.Length; i++)
        {

            last5Data[i] = int.Parse(lastResults[i]);
        }
        isConnected = true;
        s?.Invoke(succ);
        }
    #endregion

    private void Start()
    {
        // A retrieval error reported by SyncManager only clears isConnected; Update then takes the
        // reconnect path.
        SyncManager.Instance.OnRetrieveErrorTS = succ =>
        {
            isConnected = false;
        };

        specificBet = FindObjectOfType<SpecifiBetCancel>();
        spinWheel = FindObjectOfType<SpinWheel>();
        LoadLastSpriteData();
        localTimer = TSDataManager.Instance.Timer;

        // Later results only refresh the fields; NextUpdate shows them on screen at second 54.
        SyncManager.Instance.GameResultTS =  succ=>{
                OnGameResult(null,succ);
            };
        // At start-up the stored result is applied at once. The buttons are disabled first, so
        // DisplayResultsActivateBtns re-enables only what the current winnings allow, and then the
        // wheel is positioned.
        OnGameResult(success =>
        {
             winAmt = double.Parse(PlayerPrefs.GetString("new_winnerTS"));
             previousWinAmt = double.Parse(PlayerPrefs.GetString("winnerTS"));

            // When earlier winnings are pending, the new winning is zeroed, so the winner total
            // (winAmt + previousWinAmt) comes from previousWinAmt alone.
            if(previousWinAmt!=0)
             {
                 winAmt = 0;
             }

            AllButtonsInteraction(false);
            DisplayResultsActivateBtns();
            spinWheel.SetPosition();
            InitializeFlags(true);
        },null);
        AddSplitBetListener();
        AddQuadBetListener();
        // Restores stakes held in SyncManager.TSHolding, for example when this scene is loaded
        // again mid-round.
        LoadBetOnButton();
    }

    private void Update()
    {
        // Lost reachability sends this same frame into the reconnect branch below.
        if(Application.internetReachability==NetworkReachability.NotReachable){
            isConnected=false;
         }

        // Seconds are processed only while connected, so seconds that pass during an outage are
        // skipped. StopAndReconnectGame sets localTimer to 5 so that the next real second
        // registers as a change.
        if (TSDataManager.Instance.Timer != localTimer  && isConnected)
        {   
            connAttempt = 3;
            localTimer = TSDataManager.Instance.Timer;
            NextUpdate();
        }

        if (!isConnected && !loadingConnection)
        {
            message.text = "Error in network connection. Retrying to connect";
            // connAttempt refills only when a second is processed while connected. Three reconnect
            // windows that all end without a connection therefore lead to ExitGame.
            if (connAttempt > 0)
            {
                connAttempt--;
                loadingConnection = true;
                AllButtonsInteraction(false);
                StartCoroutine(StopAndReconnectGame());
            }
            else
            {
                ExitGame();
            }
        }



    }

    private void LoadLastSpriteData()
    {
        for (int l = 0; l < lastSprite.Length; l++)
        {
            // Icons are loaded by index from the Resources path new_titli_bet_icons, so a result
            // value maps straight to its sprite.
            lastSprite[l] = Resources.Load<Sprite>("new_titli_bet_icons/" + l);
        }
    }

    private void NextUpdate()
    {


        // Bets close at second 10 and also in the seconds after the round wraps (above 55). The
        // flag makes this fire once per round, and it is re-armed at 53, so the next firing is at
        // 10.
        if(betTimeOverFlag)
    {
        if (localTimer <= 10 || localTimer > 55)
        {
            message.text = "Bet Time Over";
            betTimeOverFlag = false;
            AllButtonsInteraction(false);
            TSDataManager.Instance.AnimateWinner = false;
        }
    }

        // The stake is posted once at exactly 10. The following branches are chained with else, so
        // at most one of them runs per second.
        if (localTimer == 10 && sendBetFlag)
        {
            // time to store bet in database
            sendBetFlag = false;
            SendBet();
        }
        else if (getGameResultFlag && localTimer==2)
        {
            getGameResultFlag = false;
        }
        else if (displayResultFlag && localTimer == 54)
        {
            displayResultFlag = false;
            DisplayResultsActivateBtns();
        }

        else if(localTimer == 53)
        {
            InitializeFlags(true);
        }

        if(loginCheckFlag && (localTimer%21==0 && localTimer>10))
        {
            loginCheckFlag=false;
            LoginCheck();
        }
        else if(localTimer%22==0)
        {
            loginCheckFlag=true;
        }


    }

    /// <summary>
    /// Reads pending winnings and the balance from result[0] of the JSON reply. Any error marks the
    /// connection lost before onError is called.
    /// </summary>
    private void GetUserBal(Action<string> onSuccess, Action<string> onError)
    {
        TitliDBManager.Instance.GetUserBal(
            success =>
            {
                JSONNode response = JSON.Parse(success);
                previousWinAmt = response["result"][0]["winnerTS"].AsDouble;
                totalBalance = response["result"][0]["points"].AsDouble;
                onSuccess?.Invoke(success);
            },
            error =>
            {
                isConnected = false;
                Debug.Log(error);
                onError?.Invoke(error);
            }
            );
    }

    /// <summary>
    /// Sets interactable on every object with the tag. Each tagged object must carry a Button
    /// component.
    /// </summary>
    private void activateButtons(string btnType, bool active)
    {
        objs = GameObject.FindGameObjectsWithTag(btnType);

        foreach(GameObject g in objs)
        {
            g.GetComponent<Button>().interactable = active;
        }

    }
    /// <summary>
    /// Same as the overload above, but only for tagged objects whose name matches exactly.
    /// </summary>
    private void activateButtons(string btnType, string name, bool active)
    {
        objs = GameObject.FindGameObjectsWithTag(btnType);

        foreach (GameObject g in objs)
        {
            if (g.name.Equals(name))
            {
                g.GetComponent<Button>().interactable = active;
            }
        }

    }
    /// <summary>
    /// Dispatches the action buttons by name. bet_prev first refunds the current bet, then replays
    /// prevBet through BetClick, so the usual balance and winnings checks still apply.
    /// </summary>
    public void actionClick(string action)
    {
        switch (action)
        {
            case "bet_take":
                // TAKE does nothing when no winning is owed.
                if (winAmt > 0 || previousWinAmt>0)
                {
                    TakeWinning();
                }
                break;
            case "bet_ok":
                BetOk();
                break;
            case "bet_cancel":
                CancelBet();
                break;
            case "bet_prev":
                CancelBet();
                SetPreviousBet();
                break;
        }
    }

    /// <summary>
    /// Adds value to slot identifier (a negative value removes) and moves it between totalBalance
    /// and totalBet. It is refused, with a message, while any winning is pending or when the
    /// balance would go negative. A removal that would make the slot negative is ignored silently.
    /// The label is parsed and added to rather than rebuilt from bet[]: a label of 20 plus a value
    /// of 10 shows 30.
    /// </summary>
    public void BetClick(int identifier, double value)
    {
        TSDataManager.Instance.AnimateWinner = false;
        if (totalBalance - value >= 0 && winAmt == 0  && previousWinAmt == 0)
        {
            if ((bet[identifier] + value) >= 0)
            {
                betClickSound.Play();
                // A negative value refunds. With value -10, the balance rises by 10 and totalBet
                // falls by 10.
                totalBalance -= value;
                totalBet += value;

                bet[identifier] += value;

                if (betBtns[identifier].GetComponentInChildren<Text>().text.Length > 0)
                {
                    betBtns[identifier].GetComponentInChildren<Text>().text = (double.Parse(betBtns[identifier].GetComponentInChildren<Text>().text) + value) + "";
                }
                else
                {
                    betBtns[identifier].GetComponentInChildren<Text>().text = value + "";
                }


                UpdateGameStates();
            }
        }
        else
        {
            message.text = "Please TAKE to bet again";
        }



    }

    /// <summary>
    /// Replays only the positive slots, each through BetClick. Slots that no longer fit the balance
    /// are refused one by one while earlier ones stay placed.
    /// </summary>
    private void SetPreviousBet() {
        for(int i =0; i<prevBet.Length; i++)
        {
            if(prevBet[i]>0)
            {
                BetClick(i,prevBet[i]);
            }
        }
    }

    /// <summary>
    /// The buttons stay disabled whatever SendBet does; they are next enabled by
    /// DisplayResultsActivateBtns or TakeWinning.
    /// </summary>
    private void BetOk()
    {
        for (int i = 0; i < bet.Length; i++)
        {
            Debug.Log((i + 1) + "->" + bet[i] + "\n");
        }
        AllButtonsInteraction(false);
        SendBet();
    }
    private void AddBetClickListener()
    {

        for (int i = 0; i < betBtns.Length; i++)
        {
            int j = i;
            betBtns[j].onClick.AddListener(delegate
            {

                betClickSound.Play();
                BetClick(j, TSDataManager.Instance.BetCursorValue);
            });
        }
    }

    /// <summary>
    /// Removes one cursor value from slot n through the negative path of BetClick.
    /// </summary>
    public void BetClearClick(int n)
    {


        BetClick(n, -TSDataManager.Instance.BetCursorValue);
    }

    /// <summary>
    /// Refreshes the score, bet and winner panels. The winner panel shows winAmt plus
    /// previousWinAmt.
    /// </summary>
    private void UpdateGameStates()
    {
        displayStateObjects[(int)DisplayStates.score].GetComponentInChildren<Text>().text = totalBalance + "";
        displayStateObjects[(int)DisplayStates.bet].GetComponentInChildren<Text>().text = totalBet + "";
        displayStateObjects[(int)DisplayStates.winner].GetComponentInChildren<Text>().text = (winAmt + previousWinAmt) + "";
    }

    /// <summary>
    /// Zeroes bet[], the labels and totalBet, but not totalBalance. A caller that needs a refund
    /// must add totalBet back first, as CancelBet does.
    /// </summary>
    private void ClearBet()
    {
        for (int i = 0; i < betBtns.Length; i++)
        {
            bet[i] = 0;
            betBtns[i].GetComponentInChildren<Text>().text = "";
        }

        for (int i = 0; i < splitBetBtns.Length; i++)
        {
            splitBetBtns[i].GetComponentInChildren<Text>().text = "";
        }

        for (int i = 0; i < quadBetBtns.Length; i++)
        {
            quadBetBtns[i].GetComponentInChildren<Text>().text = "";
        }

        totalBet = 0;
    }

    /// <summary>
    /// The order matters: totalBet has to be refunded before ClearBet zeroes it.
    /// </summary>
    private void CancelBet()
    {
        totalBalance += totalBet;
        ClearBet();
        UpdateGameStates();
    }

    /// <summary>
    /// Split button j stakes slots j and j + 6. For example, button 2 covers slots 2 and 8.
    /// </summary>
    private void AddSplitBetListener()
    {

        for (int i = 0; i < splitBetBtns.Length; i++)
        {
            int j = i;
            splitBetBtns[j].onClick.AddListener(delegate
            {
                SplitBetClick(new int[] { j, j + 6 }, TSDataManager.Instance.BetCursorValue);
            });
        }
    }

    /// <summary>
    /// Quad button j stakes slots j, j + 1, j + 6 and j + 7. For example, button 4 covers slots 4,
    /// 5, 10 and 11.
    /// </summary>
    private void AddQuadBetListener()
    {

        for (int i = 0; i < quadBetBtns.Length; i++)
        {
            int j = i;
            quadBetBtns[j].onClick.AddListener(delegate
            {
                SplitBetClick(new int[] { j, j + 1, j + 6, j + 7 }, TSDataManager.Instance.BetCursorValue);
            });
        }
    }

    /// <summary>
    /// Divides value evenly across the slots, so 20 over four slots puts 5 in each. Only the whole
    /// value is checked against the balance up front. Each part is still checked by BetClick, which
    /// also plays its own click sound and applies the pending-winnings rule.
    /// </summary>
    private void SplitBetClick(int[] betNos, double value)
    {
        
        betClickSound.Play();

        if (totalBalance - value >= 0)
        {
            for(int i=0; i<betNos.Length; i++)
            {
                BetClick(betNos[i], value / betNos.Length);
            }

            UpdateGameStates();
        }
    }

    /// <summary>
    /// Posts the twelve stakes as JSON through TSBetModel, but only when something is staked, no
    /// winning is pending and tsRecentbetCounter is not 2. On success, prevBet and
    /// SyncManager.TSHolding each get their own copy of bet[], the counter becomes 2 and the
    /// reduced balance is saved. On failure, the message shows balance plus stake and CancelBet
    /// restores that amount.
    /// </summary>
    private void SendBet()
    {
        #region this is real code
        if (totalBet > 0 && winAmt == 0 && previousWinAmt == 0 && SyncManager.Instance.tsRecentbetCounter!=2)
        {

            TSBetModel betModel = new TSBetModel(bet[0], bet[1], bet[2], bet[3], bet[4], bet[5], bet[6], bet[7], bet[8], bet[9], bet[10], bet[11]);

            TitliDBManager.Instance.SendBet(JsonUtility.ToJson(betModel), success =>
            {
                message.text = "BET ACCEPTED";
                sendBetFlag=false;
                SyncManager.Instance.tsRecentbetCounter=2;
                
                prevBet = (double[])bet.Clone();
                SyncManager.Instance.TSHolding = (double[])bet.Clone();
                PlayerPrefs.SetString("points", totalBalance + "");
            }
            , error =>
            {
                Debug.Log(error);
                StartCoroutine(BlinkDisplay(5));
                // This is computed before CancelBet, whose refund makes totalBalance equal this
                // value.
                double bal = totalBalance + totalBet;
                message.text = "BET NOT ACCEPTED.BALANCE REVERSE.PREVIOUS BALANCE: " + bal;
                CancelBet();
            });

        }
        else
        {
            if (totalBet <= 0)
            {
                message.text = "No Bet Placed. This is a Demo Game";
            }
        }
        #endregion
    }

    /// <summary>
    /// Toggles the message every half second until secs is used up. A value of 5 gives ten toggles,
    /// an even count, so the message ends in the state it started in.
    /// </summary>
    IEnumerator BlinkDisplay(float secs)
    {
        while(secs>0)
        {
            secs-=0.5f;
            message.enabled =!message.enabled;
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Enables or disables all five tagged button groups together. btn_exit is not among them, so
    /// its state is left unchanged.
    /// </summary>
    private void AllButtonsInteraction(bool interaction)
    {
        activateButtons("btn_action", interaction);
        activateButtons("btn_bet", interaction);
        activateButtons("btn_coin", interaction);
        activateButtons("btn_split_2", interaction);
        activateButtons("btn_split_4", interaction);
    }

    /// <summary>
    /// Moves the current winAmt into previousWinAmt before reading the new win, the result and the
    /// sphere angle from response[0][0], and the recent results from result[1].last. Success marks
    /// the connection good; an error marks it lost.
    /// </summary>
    private void GetGameResult(Action<string> onSuccess, Action<string> onError)
    {
        TitliDBManager.Instance.GetGameResult(
            success =>
            {
                JSONObject response = (JSONObject)JSON.Parse(success);

                previousWinAmt += winAmt;
               
                winAmt = response[0][0]["win_amt"].AsDouble;
                
                TSDataManager.Instance.GameResult = response[0][0]["game_result"].AsInt;
                JSONArray arr = (JSONArray)response["result"][1]["last"];
                TSDataManager.Instance.SphereAngle = response[0][0]["sphere_angle"].AsFloat;

                for (int i = 0; i < arr.Count; i++)
                {

                    // The array is written back to front, so with five entries arr[0] lands in
                    // last5Data[4] and arr[4] lands in last5Data[0].
                    last5Data[arr.Count - 1 - i] = (int)arr[i]["game_result"];
                }
                isConnected = true;
                onSuccess?.Invoke(success);
            },
            error =>
            {
                isConnected = false;
                Debug.Log(error);
                onError?.Invoke(error);
            }
            );


    } 
    /// <summary>
    /// Fills last5Data in the array's own order, unlike GetGameResult. Errors are only logged, and
    /// onSuccess is not called.
    /// </summary>
    private void GetGameLastData(Action<string> onSuccess)
    {
        TitliDBManager.Instance.GetGameLastData(
            success =>
            {
                JSONObject response = (JSONObject)JSON.Parse(success);

                JSONArray arr = (JSONArray)response["result"];

                for (int i = 0; i < arr.Count; i++)
                {

                    last5Data[i] = (int)arr[i]["game_result"];
                }

                onSuccess?.Invoke(success);
            },
            error =>
            {
                Debug.Log(error);
            }
            );
    }

    /// <summary>
    /// Matches child Images to last5Data by position. GetComponentsInChildren also returns
    /// lastData's own Image, so the total count must stay within last5Data's length.
    /// </summary>
    private void DisplayLastGame()
    {
        Image[] images = lastData.GetComponentsInChildren<Image>();

        for (int i = 0; i < images.Length; i++)
        {
            images[i].sprite = lastSprite[last5Data[i]];
        }
    }

    /// <summary>
    /// Ends the round's display. If nothing is owed, all buttons open and the bet is cleared.
    /// Otherwise only TAKE, the bet slots and exit are enabled and the stake labels stay shown. A
    /// new winning plays the win sound. Older winnings then zero winAmt, the animation flag is set,
    /// the history and panels refresh, and the trash button resets.
    /// </summary>
    private void DisplayResultsActivateBtns()
    {
        if (winAmt == 0 && previousWinAmt == 0)
            {
                AllButtonsInteraction(true);
                ClearBet(); // clear bet only when the winnings are 0, and the user can play again
            }
            else
            {
                activateButtons("btn_action", "btn_take", true);
                activateButtons("btn_bet", true);
                activateButtons("btn_exit", true);
            }

            if (winAmt > 0)
            {
                winSound.Play();
                message.text = "Congratulations! You have Won. Please TAKE to Play Again";
            }
            else
            {
                message.text = string.Empty;
            }
        if(previousWinAmt!=0)
        {
            winAmt = 0;
        }
        TSDataManager.Instance.AnimateWinner = true;
        DisplayLastGame();
        UpdateGameStates();

        specificBet.DefaultState();
    }

    /// <summary>
    /// Credits winAmt + previousWinAmt to the balance only after the server confirms, then clears
    /// both and the bet. It saves points and writes the now-zero total to winnerTS and
    /// new_winnerTS, so a later OnGameResult reads no pending winning. On an error nothing changes,
    /// and TAKE can be pressed again.
    /// </summary>
    private void TakeWinning()
    {
        TitliDBManager.Instance.TakeWinning(
            success =>
            {
                totalBalance += winAmt + previousWinAmt;
                winAmt=0;
                previousWinAmt = 0;
                ClearBet();
                PlayerPrefs.SetString("points", totalBalance + "");

                PlayerPrefs.SetString("winnerTS", (winAmt + previousWinAmt) + "");
                PlayerPrefs.SetString("new_winnerTS", (winAmt + previousWinAmt) + "");
                UpdateGameStates();
                AllButtonsInteraction(true);
                message.text = string.Empty;
            },
            error =>
            {
                message.text = "Error in TAKE. Please try again";
                Debug.Log(error);
            }
            );
    }
    /// <summary>
    /// Detaches both SyncManager callbacks so they no longer reach this component once the scene
    /// changes, saves the balance, then loads scene 1.
    /// </summary>
    public void ExitGame()
    {
        SyncManager.Instance.OnRetrieveErrorTS = null;
        SyncManager.Instance.GameResultTS=null;
        PlayerPrefs.SetString("points", totalBalance + "");
        SceneManager.LoadScene(1);
    }


    private void InitializeFlags(bool value)
    {
        displayResultFlag = value;
        getGameResultFlag = value;
        betTimeOverFlag = value;
        sendBetFlag = value;
    }
    /// <summary>
    /// Returns to scene 0 when the reported status is 0 or differs from the uniqid saved in
    /// PlayerPrefs. Errors are only logged, so play continues.
    /// </summary>
    private void LoginCheck()
    {
        TitliDBManager.Instance.LoginCheck(
            success =>
             {
                 JSONObject response = (JSONObject)JSON.Parse(success);

                if (response[0][0]["status"].Value == "0" || response[0][0]["status"].Value != PlayerPrefs.GetString("uniqid"))
                {
                    SceneManager.LoadScene(0);
                }



            },
            error =>
            {
                Debug.Log(error);
            }
            );
    }

    /// <summary>
    /// Zeroes the local money state, then requests the result and, on success, the balance. The
    /// result is displayed only while the shared timer is below 54, that is, after the normal
    /// display second has passed. loadingConnection clears after three seconds whatever the
    /// requests did, which lets Update retry if isConnected is still false.
    /// </summary>
    IEnumerator StopAndReconnectGame()
    {
        localTimer = 5;
        totalBalance = 0;
        winAmt = 0;
        previousWinAmt = 0;
        UpdateGameStates();
        GetGameResult(
            success =>
            {
                GetUserBal(suc =>
                {
                    if(previousWinAmt!=0)
                    {
                        winAmt = 0;
                    }
                    if (TSDataManager.Instance.Timer < 54)
                    {
                        DisplayLastGame();
                        spinWheel.SetPosition();
                        DisplayResultsActivateBtns();
                        InitializeFlags(true);
                    }
                }, err =>
                {
                    Debug.Log(err);
                });

            },
            error =>
            {
                Debug.Log(error);
            });
        yield return new WaitForSeconds(3);
        loadingConnection = false;
    }

    /// <summary>
    /// Copies SyncManager.TSHolding into prevBet. The labels are shown when tsRecentbetCounter is 1
    /// and a winning is loaded, or when it is 2; in that case the buttons are also locked, because
    /// SendBet sets 2 after an accepted bet.
    /// </summary>
    public void LoadBetOnButton()
     {
         if (SyncManager.Instance.TSHolding!= null)
         {
             if (SyncManager.Instance.TSHolding.Length>0)
             {

                 prevBet = (double[])SyncManager.Instance.TSHolding.Clone();

                 if (SyncManager.Instance.tsRecentbetCounter == 1 && winAmt > 0) //this is when displaying result
                 {
                     DisplayBet();
                 }

                 if(SyncManager.Instance.tsRecentbetCounter==2) //this is when page is refreshed because disconnect
                 {
                     DisplayBet();
                     AllButtonsInteraction(false);
                 }
             }
           
         }
     }

     /// <summary>
     /// Writes each held stake onto the button with the same index and sets totalBet to their sum,
     /// without touching bet[] or totalBalance.
     /// </summary>
     public void DisplayBet()
     {
             double heldBetTotal=0;

             for(int a=0; a<SyncManager.Instance.TSHolding.Length; a++)
             {
                 heldBetTotal += SyncManager.Instance.TSHolding[a];
                 betBtns[a].GetComponentInChildren<Text>().text = SyncManager.Instance.TSHolding[a].ToString();
             }
             totalBet = heldBetTotal;
             UpdateGameStates();
     }
}
