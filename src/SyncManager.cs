using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The round clock and the result sync that the game scenes share. Kept across scenes like
/// PersistanceManagerScript, so the bet state the games leave here survives their scene loads.
/// </summary>
public class SyncManager : MonoBehaviour
{
    public static SyncManager Instance { get; set; }

    // Seconds left in the current 60 second round; myTimer copies it every frame.
    public double timer = 60;
    public double[] ftCHolding;
    public double[] TSHolding;
    // 2 from an accepted bet until its round's results arrive, 1 while they show, then 0.
    public int ftRecentbetCounter;
    public int tsRecentbetCounter;
    public double ftBetLoaderAmount = 1;
    public Action<string> OnRetrieveErrorFT, OnRetrieveErrorTS, OnRetrieveErrorR;
    public Action<string> GameResultTS, GameResultR;

    private PlayerPrefs_FT preFT;
    private PlayerPrefs_TS preTS;
    private PlayerPrefs_R preR;
    private bool syncFlag = true;
    private bool resultFlag = true;

    public void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void Start()
    {
        // The components that fetch and store the results sit on this object, so they survive
        // scene loads with it. They are added here, after the scene has filled its references.
        myTimer mt = gameObject.AddComponent<myTimer>();
        preFT = gameObject.AddComponent<PlayerPrefs_FT>();
        preTS = gameObject.AddComponent<PlayerPrefs_TS>();
        preR = gameObject.AddComponent<PlayerPrefs_R>();
        preFT.mt = mt;
        preTS.mt = mt;
        preR.mt = mt;
        SyncTime();
        UpdateGameResultNow();
    }

    public void Update()
    {
        timer -= Time.deltaTime;
        if (timer < 0)
        {
            timer = 60;
            syncFlag = true;
            resultFlag = true;
        }
        if ((int)timer == 30 && syncFlag)
        {
            syncFlag = false;
            SyncTime();
        }
        // Bets close 5 seconds before the round ends, so its results are ready from then.
        if (resultFlag && timer < 5 && timer > 1)
        {
            resultFlag = false;
            FetchResults(true);
        }
    }

    public void UpdateGameResultNow()
    {
        FetchResults(false);
    }

    private void SyncTime()
    {
        TitliDBManager.Instance.SyncTime(success => timer = double.Parse(success), error => Debug.Log(error));
    }

    // Only the fetch made once a round moves the bet counters on.
    private void FetchResults(bool round)
    {
        Fetch(preFT.getDetailsOnline, preFT.getLast, res =>
        {
            if (res == null)
            {
                OnRetrieveErrorFT?.Invoke(null);
            }
            else if (round && ftRecentbetCounter > 0)
            {
                ftRecentbetCounter--;
            }
        });
        Fetch(preTS.getDetailsOnline, preTS.getLast, res =>
        {
            if (res == null)
            {
                OnRetrieveErrorTS?.Invoke(null);
                return;
            }
            if (round && tsRecentbetCounter > 0)
            {
                tsRecentbetCounter--;
            }
            GameResultTS?.Invoke(res);
        });
        StartCoroutine(preR.getDetailsOnline(res =>
        {
            if (res == null)
            {
                OnRetrieveErrorR?.Invoke(null);
            }
            else
            {
                GameResultR?.Invoke(res);
            }
        }));
    }

    // The game's result, then its last results; done gets the result's response, or null when
    // either request fails.
    private void Fetch(Func<string, Action<string>, IEnumerator> details, Func<string, Action<string>, IEnumerator> last, Action<string> done)
    {
        StartCoroutine(details(null, res =>
        {
            if (res == null)
            {
                done(null);
            }
            else
            {
                StartCoroutine(last(null, lt => done(lt == null ? null : res)));
            }
        }));
    }
}
