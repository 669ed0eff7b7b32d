/// <summary>
/// Test harness for the network sessions and the analytics event pipeline. Start initialises the
/// managers, finds the MonoNetworkManager on the "NetworkManager" object, and starts a
/// UserSetStatusSession and then a UserQuerySession, five seconds apart. GetUID registers users one
/// at a time through _networkMgr and appends each new ID to _UIDList. GenerateData reads those IDs
/// back and sends a fixed batch of analytics events for each one, with back-dated
/// GlobalVars.FAKE_TIME values. Because GetUID needs _networkMgr and GenerateData needs a filled
/// _UIDList, Start must run first and GetUID must finish before GenerateData.
/// </summary>
[System.Serializable]
public class MonoTestDataCollection : UnityEngine.MonoBehaviour
{
    private MonoNetworkManager _networkMgr;
    /// <summary>
    /// Holds only registrations that succeeded, so it can hold fewer than TOTAL_TEST_UID_NUM
    /// entries. GenerateData reads index i*DAY_STEP+j, so it needs at least DAY_STEP squared
    /// entries (100 here), or it throws ArgumentOutOfRangeException.
    /// </summary>
    private System.Collections.Generic.List<int> _UIDList = new System.Collections.Generic.List<int>();
    [System.NonSerialized]
    private static int TOTAL_TEST_UID_NUM;
    [System.NonSerialized]
    private static int DAY_STEP;
    public MonoTestDataCollection()
    {
    }
    public  virtual System.Collections.IEnumerator Start()
    {
        GeneralLogicManager.InitAll();
        string receipt = "ewoJInNpZ25hdHVyZSIgPSAiQWlVRGNQajRaVEhUTWpVY2VXcW9iWFBKdVpHVlVTRng3bVV0QUZlcDJ6RDZDZ0ZUa041WndUODVlR1hBMS9vOVo1VUZOQ3E0UThSbEI2RkxUQy9WdzRBUTVDMVFrM0lVNmVGYXoxV1JyeS9XckJXWWliaE9jSG4vYkxQS3ZEdTdKYkhUSmJwblZETlVuQTYrQ3dlMEpLWEFvUmFrNHRQa2NRYVo3Q0dPMUs1ekFBQURWekNDQTFNd2dnSTdvQU1DQVFJQ0NHVVVrVTNaV0FTMU1BMEdDU3FHU0liM0RRRUJCUVVBTUg4eEN6QUpCZ05WQkFZVEFsVlRNUk13RVFZRFZRUUtEQXBCY0hCc1pTQkpibU11TVNZd0pBWURWUVFMREIxQmNIQnNaU0JEWlhKMGFXWnBZMkYwYVc5dUlFRjFkR2h2Y21sMGVURXpNREVHQTFVRUF3d3FRWEJ3YkdVZ2FWUjFibVZ6SUZOMGIzSmxJRU5sY25ScFptbGpZWFJwYjI0Z1FYVjBhRzl5YVhSNU1CNFhEVEE1TURZeE5USXlNRFUxTmxvWERURTBNRFl4TkRJeU1EVTFObG93WkRFak1DRUdBMVVFQXd3YVVIVnlZMmhoYzJWU1pXTmxhWEIwUTJWeWRHbG1hV05oZEdVeEd6QVpCZ05WQkFzTUVrRndjR3hsSUdsVWRXNWxjeUJUZEc5eVpURVRNQkVHQTFVRUNnd0tRWEJ3YkdVZ1NXNWpMakVMTUFrR0ExVUVCaE1DVlZNd2daOHdEUVlKS29aSWh2Y05BUUVCQlFBRGdZMEFNSUdKQW9HQkFNclJqRjJjdDRJclNkaVRDaGFJMGc4cHd2L2NtSHM4cC9Sd1YvcnQvOTFYS1ZoTmw0WElCaW1LalFRTmZnSHNEczZ5anUrK0RyS0pFN3VLc3BoTWRkS1lmRkU1ckdYc0FkQkVqQndSSXhleFRldngzSExFRkdBdDFtb0t4NTA5ZGh4dGlJZERnSnYyWWFWczQ5QjB1SnZOZHk2U01xTk5MSHNETHpEUzlvWkhBZ01CQUFHamNqQndNQXdHQTFVZEV3RUIvd1FDTUFBd0h3WURWUjBqQkJnd0ZvQVVOaDNvNHAyQzBnRVl0VEpyRHRkREM1RllRem93RGdZRFZSMFBBUUgvQkFRREFnZUFNQjBHQTFVZERnUVdCQlNwZzRQeUdVakZQaEpYQ0JUTXphTittVjhrOVRBUUJnb3Foa2lHOTJOa0JnVUJCQUlGQURBTkJna3Foa2lHOXcwQkFRVUZBQU9DQVFFQUVhU2JQanRtTjRDL0lCM1FFcEszMlJ4YWNDRFhkVlhBZVZSZVM1RmFaeGMrdDg4cFFQOTNCaUF4dmRXLzNlVFNNR1k1RmJlQVlMM2V0cVA1Z204d3JGb2pYMGlreVZSU3RRKy9BUTBLRWp0cUIwN2tMczlRVWU4Y3pSOFVHZmRNMUV1bVYvVWd2RGQ0TndOWXhMUU1nNFdUUWZna1FRVnk4R1had1ZIZ2JFL1VDNlk3MDUzcEdYQms1MU5QTTN3b3hoZDNnU1JMdlhqK2xvSHNTdGNURXFlOXBCRHBtRzUrc2s0dHcrR0szR01lRU41LytlMVFUOW5wL0tsMW5qK2FCdzdDMHhzeTBiRm5hQWQxY1NTNnhkb3J5L0NVdk02Z3RLc21uT09kcVRlc2JwMGJzOHNuNldxczBDOWRnY3hSSHVPTVoydG04bnBMVW03YXJnT1N6UT09IjsKCSJwdXJjaGFzZS1pbmZvIiA9ICJld29KSW05eWFXZHBibUZzTFhCMWNtTm9ZWE5sTFdSaGRHVXRjSE4wSWlBOUlDSXlNREV5TFRFeExUSXlJREEwT2pFek9qVXdJRUZ0WlhKcFkyRXZURzl6WDBGdVoyVnNaWE1pT3dvSkluVnVhWEYxWlMxcFpHVnVkR2xtYVdWeUlpQTlJQ0kxWVRJMVptVXhZMkppTkRjek9USTBNakF3TVdSak1tTXlZalU0WTJRNU9XTmxaR0ZqWVRjM0lqc0tDU0p2Y21sbmFXNWhiQzEwY21GdWMyRmpkR2x2YmkxcFpDSWdQU0FpTVRBd01EQXdNREExT1RBMU1qa3hOaUk3Q2draVluWnljeUlnUFNBaU1TNHdMak1pT3dvSkluUnlZVzV6WVdOMGFXOXVMV2xrSWlBOUlDSXhNREF3TURBd01EVTVNRFV5T1RFMklqc0tDU0p4ZFdGdWRHbDBlU0lnUFNBaU1TSTdDZ2tpYjNKcFoybHVZV3d0Y0hWeVkyaGhjMlV0WkdGMFpTMXRjeUlnUFNBaU1UTTFNelU0TmpRek1EQTVNaUk3Q2draWRXNXBjWFZsTFhabGJtUnZjaTFwWkdWdWRHbG1hV1Z5SWlBOUlDSXhOVGd5T0RBd09DMUdSREZFTFRRMVJESXRRVEUyUVMweU5EazJSREJETlRBNFFVVWlPd29KSW5CeWIyUjFZM1F0YVdRaUlEMGdJa2hoY21SRGIybHVNVFkxSWpzS0NTSnBkR1Z0TFdsa0lpQTlJQ0kxTnpZMk16QTJNellpT3dvSkltSnBaQ0lnUFNBaVkyOXRMbTFwU0c5WmJ5NUlVMjlFSWpzS0NTSndkWEpqYUdGelpTMWtZWFJsTFcxeklpQTlJQ0l4TXpVek5UZzJORE13TURreUlqc0tDU0p3ZFhKamFHRnpaUzFrWVhSbElpQTlJQ0l5TURFeUxURXhMVEl5SURFeU9qRXpPalV3SUVWMFl5OUhUVlFpT3dvSkluQjFjbU5vWVhObExXUmhkR1V0Y0hOMElpQTlJQ0l5TURFeUxURXhMVEl5SURBME9qRXpPalV3SUVGdFpYSnBZMkV2VEc5elgwRnVaMlZzWlhNaU93b0pJbTl5YVdkcGJtRnNMWEIxY21Ob1lYTmxMV1JoZEdVaUlEMGdJakl3TVRJdE1URXRNaklnTVRJNk1UTTZOVEFnUlhSakwwZE5WQ0k3Q24wPSI7CgkiZW52aXJvbm1lbnQiID0gIlNhbmRib3giOwoJInBvZCIgPSAiMTAwIjsKCSJzaWduaW5nLXN0YXR1cyIgPSAiMCI7Cn0=";
        UnityEngine.Debug.Log("A");
        EncryptedPlayerPrefs.Md5("FF");
        UnityEngine.Debug.Log(PlayerGeneralLogic.GetUserID());
        // Find and GetComponent return null if the object or component is missing, and the
        // StartSession calls below would then throw.
        _networkMgr = ((MonoNetworkManager)(UnityEngine.GameObject.Find("NetworkManager").GetComponent(typeof(MonoNetworkManager))));
        // The fixed waits do not check whether the previous session finished; the second session
        // starts five seconds after the first either way.
        yield return new UnityEngine.WaitForSeconds(5);
        UnityEngine.Debug.Log("B");
        _networkMgr.StartSession(new UserSetStatusSession(2, 10));
        yield return new UnityEngine.WaitForSeconds(5);
        UnityEngine.Debug.Log("C");
        _networkMgr.StartSession(new UserQuerySession(2));
    }
    private System.Collections.IEnumerator GenerateData()
    {
        int waitTimes = 0;
        // i is the day offset and j the user slot within that day. For example, i=3 and j=4 uses
        // _UIDList[34] and backdates that user's events by 3 days.
        for (int i = 0; i < DAY_STEP; i++)
        {
            for (int j = 0; j < DAY_STEP; j++)
            {
                PlayerGeneralLogic.SetUserID(_UIDList[i * DAY_STEP + j]);
                // TimeSpan(i,0,0,0) is i whole days, so FAKE_TIME is set to now minus i days
                // before the register and enter-game events are generated.
                System.TimeSpan diff = new System.TimeSpan(i, 0, 0, 0);
                GlobalVars.FAKE_TIME = System.DateTime.UtcNow.Subtract(diff);
                DataCollectManager.AddEvent(DCEvent.GenerateRegisterEvent());
                DataCollectManager.AddEvent(DCEvent.GenerateEnterGameEvent());
                // The range is inclusive, giving i+1 level-finish events, one for each day from
                // today back to i days ago. For i=3 that is offsets 0, 1, 2 and 3. The loop ends
                // with k=i, so the events generated after it also carry the time from i days ago.
                for (int k = 0; k <= i; ++k)
                {
                    diff = new System.TimeSpan(k, 0, 0, 0);
                    GlobalVars.FAKE_TIME = System.DateTime.UtcNow.Subtract(diff);
                    DataCollectManager.AddEvent(DCEvent.GenerateLevelFinishEvent(LevelManager.LEVEL_END_WIN, LevelDesignGatheredData.GenTestData(), false));
                }
                // j+1 runs from 1 to DAY_STEP, so PRICE_SOFT, PRICE_HARD and PRICE_TIER each need
                // at least DAY_STEP+1 entries.
                DataCollectManager.AddEvent(DCEvent.GenerateConsumeEvent(ConsumeGeneralLogicData.COSTUME_CONSUME_TYPE, j + 1, CostumeGeneralLogicData.PRICE_SOFT[j + 1], CostumeGeneralLogicData.PRICE_HARD[j + 1]));
                DataCollectManager.AddEvent(DCEvent.GenerateConsumeEvent(ConsumeGeneralLogicData.STAMINA_CONSUME_TYPE, 1, 0, PlayerGeneralLogicData.STAMINIA_COST_NUM_1));
                DataCollectManager.AddEvent(DCEvent.GenerateIAPEvent(j + 1, BankGeneralLogicData.PRICE_TIER[j + 1]));
                DataCollectManager.AddEvent(DCEvent.GenerateLeaveGameEvent());
                DataCollectManager.AddEvent(DCEvent.GenerateLevelUpEvent());
                // The flag is cleared before SendEvents starts, so the loop below waits for this
                // batch's completion and not a previous one.
                DataCollectManager.FinishedSending = false;
                StartCoroutine(DataCollectManager.SendEvents());
                // Polls at most 10 times, 0.2 s apart, which is about a 2-second limit for each
                // user's batch.
                waitTimes = 10;
                while (!DataCollectManager.FinishedSending && waitTimes > 0)
                {
                    waitTimes--;
                    yield return new UnityEngine.WaitForSeconds(0.2F);
                }
                    
                if (waitTimes > 0)
                {
                    // HandleCache runs only when the batch finished inside the limit; on timeout
                    // the error is logged and the loop moves on to the next user.
                    DataCollectManager.HandleCache();
                    UnityEngine.Debug.Log(_UIDList[i * DAY_STEP + j] + "Send Ok");
                }
                else
                {
                    UnityEngine.Debug.Log(_UIDList[i * DAY_STEP + j] + "Send Error");
                }
            }
        }
    }
    private System.Collections.IEnumerator GetUID()
    {
        // Each pass clears the user ID so the next registration can be detected by the ID leaving
        // NULL_USER_ID.
        for (int i = 0; i < TOTAL_TEST_UID_NUM; i++)
        {
            PlayerGeneralLogic.SetUserID(PlayerGeneralLogicData.NULL_USER_ID);
            int waitTimes;
            if (PlayerGeneralLogic.GetUserID() == PlayerGeneralLogicData.NULL_USER_ID)
            {
                waitTimes = 10;
                // Waits up to about 2 seconds for the network to become usable. If it never does,
                // no RegisterSession is started, yet the ID wait below still runs its full time.
                while (!_networkMgr.CanUse() && waitTimes > 0)
                {
                    waitTimes--;
                    yield return new UnityEngine.WaitForSeconds(0.2F);
                }
                    
                if (_networkMgr.CanUse())
                {
                    UnityEngine.Debug.Log("Network Ok");
                    _networkMgr.StartSession(new RegisterSession());
                }
            }
            waitTimes = 10;
            // Polls up to 10 times, 0.2 s apart, for GetUserID to return something other than
            // NULL_USER_ID.
            while (PlayerGeneralLogic.GetUserID() == PlayerGeneralLogicData.NULL_USER_ID && waitTimes > 0)
            {
                waitTimes--;
                yield return new UnityEngine.WaitForSeconds(0.2F);
            }
                
            if (PlayerGeneralLogic.GetUserID() != PlayerGeneralLogicData.NULL_USER_ID)
            {
                _UIDList.Add(PlayerGeneralLogic.GetUserID());
                UnityEngine.Debug.Log(_UIDList[_UIDList.Count - 1]);
            }
            else
            {
                // A failed registration is logged with its attempt number and skipped, so later
                // IDs shift down in _UIDList.
                UnityEngine.Debug.Log("No." + i + "Reg Failed");
            }
        }
    }
    public  virtual void Update()
    {
    }
    /// <summary>
    /// With these values DAY_STEP squared equals TOTAL_TEST_UID_NUM, so GenerateData uses every ID
    /// only if all 100 registrations succeed.
    /// </summary>
    static MonoTestDataCollection()
    {
        TOTAL_TEST_UID_NUM = 100;
        DAY_STEP = 10;
    }
}
