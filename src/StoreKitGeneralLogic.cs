/*
 * Keeps at most one pending in-app purchase receipt together with its bank item ID, sends it to
 * the server for verification and grants the item when a signed reply matches. AddReceipt stores
 * the pair, CheckFakePay starts an IAPVerifySession when the network can be used, and
 * VerifyReceipt grants or rejects and then clears the pending receipt in both cases. At startup
 * HandleIAPCrack checks receipts stored under the "receiptList" key and sets the "UseIAPCracker"
 * flag if any fails.
 */
using UnityEngine;
using Boo.Lang;
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class StoreKitGeneralLogic {

    /// <summary>
    /// Called with two booleans: (false, false) when nothing could be sent, (true, false) after a
    /// verified purchase, and (false, true) after a rejected one.
    /// </summary>
    public static ICallable IAP_PURCHASE_VERIFY_CALLBACK = null;

    private static System.Int32 _keyNum = 2;
    private static string[] _keyList = new string[]{"receipt", "UseIAPCracker"};

    /// <summary>
    /// Receipts rejected by exact string match in VerifyInvalidToken.
    /// </summary>
    private static string[] INVALID_TOKEN_LIST = new string[]{
"ewoJInNpZ25hdHVyZSIgPSAiQXBkeEpkdE53UFUyckE1L2NuM2tJTzFPVGsyNWZlREthMGFhZ3l5UnZlV2xjRmxnbHY2UkY2em5raUJTM3VtOVVjN3BWb2IrUHFaUjJUOHd5VnJITnBsb2YzRFgzSXFET2xXcSs5MGE3WWwrcXJSN0E3ald3dml3NzA4UFMrNjdQeUhSbmhPL0c3YlZxZ1JwRXI2RXVGeWJpVTFGWEFpWEpjNmxzMVlBc3NReEFBQURWekNDQTFNd2dnSTdvQU1DQVFJQ0NHVVVrVTNaV0FTMU1BMEdDU3FHU0liM0RRRUJCUVVBTUg4eEN6QUpCZ05WQkFZVEFsVlRNUk13RVFZRFZRUUtEQXBCY0hCc1pTQkpibU11TVNZd0pBWURWUVFMREIxQmNIQnNaU0JEWlhKMGFXWnBZMkYwYVc5dUlFRjFkR2h2Y21sMGVURXpNREVHQTFVRUF3d3FRWEJ3YkdVZ2FWUjFibVZ6SUZOMGIzSmxJRU5sY25ScFptbGpZWFJwYjI0Z1FYVjBhRzl5YVhSNU1CNFhEVEE1TURZeE5USXlNRFUxTmxvWERURTBNRFl4TkRJeU1EVTFObG93WkRFak1DRUdBMVVFQXd3YVVIVnlZMmhoYzJWU1pXTmxhWEIwUTJWeWRHbG1hV05oZEdVeEd6QVpCZ05WQkFzTUVrRndjR3hsSUdsVWRXNWxjeUJUZEc5eVpURVRNQkVHQTFVRUNnd0tRWEJ3YkdVZ1NXNWpMakVMTUFrR0ExVUVCaE1DVlZNd2daOHdEUVlKS29aSWh2Y05BUUVCQlFBRGdZMEFNSUdKQW9HQkFNclJqRjJjdDRJclNkaVRDaGFJMGc4cHd2L2NtSHM4cC9Sd1YvcnQvOTFYS1ZoTmw0WElCaW1LalFRTmZnSHNEczZ5anUrK0RyS0pFN3VLc3BoTWRkS1lmRkU1ckdYc0FkQkVqQndSSXhleFRldngzSExFRkdBdDFtb0t4NTA5ZGh4dGlJZERnSnYyWWFWczQ5QjB1SnZOZHk2U01xTk5MSHNETHpEUzlvWkhBZ01CQUFHamNqQndNQXdHQTFVZEV3RUIvd1FDTUFBd0h3WURWUjBqQkJnd0ZvQVVOaDNvNHAyQzBnRVl0VEpyRHRkREM1RllRem93RGdZRFZSMFBBUUgvQkFRREFnZUFNQjBHQTFVZERnUVdCQlNwZzRQeUdVakZQaEpYQ0JUTXphTittVjhrOVRBUUJnb3Foa2lHOTJOa0JnVUJCQUlGQURBTkJna3Foa2lHOXcwQkFRVUZBQU9DQVFFQUVhU2JQanRtTjRDL0lCM1FFcEszMlJ4YWNDRFhkVlhBZVZSZVM1RmFaeGMrdDg4cFFQOTNCaUF4dmRXLzNlVFNNR1k1RmJlQVlMM2V0cVA1Z204d3JGb2pYMGlreVZSU3RRKy9BUTBLRWp0cUIwN2tMczlRVWU4Y3pSOFVHZmRNMUV1bVYvVWd2RGQ0TndOWXhMUU1nNFdUUWZna1FRVnk4R1had1ZIZ2JFL1VDNlk3MDUzcEdYQms1MU5QTTN3b3hoZDNnU1JMdlhqK2xvSHNTdGNURXFlOXBCRHBtRzUrc2s0dHcrR0szR01lRU41LytlMVFUOW5wL0tsMW5qK2FCdzdDMHhzeTBiRm5hQWQxY1NTNnhkb3J5L0NVdk02Z3RLc21uT09kcVRlc2JwMGJzOHNuNldxczBDOWRnY3hSSHVPTVoydG04bnBMVW03YXJnT1N6UT09IjsKCSJwdXJjaGFzZS1pbmZvIiA9ICJld29KSW05eWFXZHBibUZzTFhCMWNtTm9ZWE5sTFdSaGRHVXRjSE4wSWlBOUlDSXlNREV5TFRBM0xURXlJREExT2pVME9qTTFJRUZ0WlhKcFkyRXZURzl6WDBGdVoyVnNaWE1pT3dvSkluQjFjbU5vWVhObExXUmhkR1V0YlhNaUlEMGdJakV6TkRJd09UYzJOelU0T0RJaU93b0pJbTl5YVdkcGJtRnNMWFJ5WVc1ellXTjBhVzl1TFdsa0lpQTlJQ0l4TnpBd01EQXdNamswTkRrME1qQWlPd29KSW1KMmNuTWlJRDBnSWpFdU5DSTdDZ2tpWVhCd0xXbDBaVzB0YVdRaUlEMGdJalExTURVME1qSXpNeUk3Q2draWRISmhibk5oWTNScGIyNHRhV1FpSUQwZ0lqRTNNREF3TURBeU9UUTBPVFF5TUNJN0Nna2ljWFZoYm5ScGRIa2lJRDBnSWpFaU93b0pJbTl5YVdkcGJtRnNMWEIxY21Ob1lYTmxMV1JoZEdVdGJYTWlJRDBnSWpFek5ESXdPVGMyTnpVNE9ESWlPd29KSW1sMFpXMHRhV1FpSUQwZ0lqVXpOREU0TlRBME1pSTdDZ2tpZG1WeWMybHZiaTFsZUhSbGNtNWhiQzFwWkdWdWRHbG1hV1Z5SWlBOUlDSTVNRFV4TWpNMklqc0tDU0p3Y205a2RXTjBMV2xrSWlBOUlDSmpiMjB1ZW1Wd2RHOXNZV0l1WTNSeVltOXVkWE11YzNWd1pYSndiM2RsY2pFaU93b0pJbkIxY21Ob1lYTmxMV1JoZEdVaUlEMGdJakl3TVRJdE1EY3RNVElnTVRJNk5UUTZNelVnUlhSakwwZE5WQ0k3Q2draWIzSnBaMmx1WVd3dGNIVnlZMmhoYzJVdFpHRjBaU0lnUFNBaU1qQXhNaTB3TnkweE1pQXhNam8xTkRvek5TQkZkR012UjAxVUlqc0tDU0ppYVdRaUlEMGdJbU52YlM1NlpYQjBiMnhoWWk1amRISmxlSEJsY21sdFpXNTBjeUk3Q2draWNIVnlZMmhoYzJVdFpHRjBaUzF3YzNRaUlEMGdJakl3TVRJdE1EY3RNVElnTURVNk5UUTZNelVnUVcxbGNtbGpZUzlNYjNOZlFXNW5aV3hsY3lJN0NuMD0iOwoJInBvZCIgPSAiMTciOwoJInNpZ25pbmctc3RhdHVzIiA9ICIwIjsKfQ=="};

    // initalize deserialize and get value
    public static void Init(){

        // Defaults are written only for keys that are missing.
        if (!LanraRaGameData.GetInstance().HasKey(_keyList[(int)0]))
            LanraRaGameData.GetInstance().SetString(_keyList[(int)0], string.Empty);

        if (!LanraRaGameData.GetInstance().HasKey(_keyList[(int)1]))
            LanraRaGameData.GetInstance().SetInt(_keyList[(int)1], 0);

		// Drops any callback left from before Init.
		IAP_PURCHASE_VERIFY_CALLBACK = null;

        // check is using cheats tools
        HandleIAPCrack();
        Save();
    }

    // for cheaters
    public static void HandleIAPCrack(){
        // use the receiptList
        if (LanraRaGameData.GetInstance().HasKey("receiptList")){
          // Entries are split on the first character of META_SER_SPLIT, and each entry's first
          // field, split on DATA_SER_SPLIT, is taken as the receipt.
          string receiptList = LanraRaGameData.GetInstance().GetString("receiptList");
          if (receiptList != null && receiptList.Length > 0){
            string[] allReceipts = receiptList.Split(GeneralLogicManager.META_SER_SPLIT[0]);
            for (int i = 0; i < allReceipts.Length; i ++){
                string receipt = allReceipts[i].Split(GeneralLogicManager.DATA_SER_SPLIT[0])[0];
                // An empty receipt counts as failing, the same as one that fails
                // VerifyReceiptLocal.
                if (receipt.Length > 0 && VerifyReceiptLocal(receipt))
                  continue;

                // On the first failing entry the flag is set, the server is told, the store is
                // saved and the scan stops, so one call reports at most once.
                LanraRaGameData.GetInstance().SetInt(_keyList[(int)1], 1);

                MonoNetworkManager.GetInstance().AddNextSession(new UserSetStatusSession((byte)SPGeneralLogic.USE_IAP_CRACKER, 1));
                Save();
                break;
            }
          }
        }
    }

    // serialize for data
    public static void Save(){
        LanraRaGameData.GetInstance().Serialize();
    }

    public static void DeleteAll(){
        for (int i = 0; i < _keyNum; i ++)
            LanraRaGameData.GetInstance().RemoveKey(_keyList[(int)i]);

        Save();
    }
    
    // Receipt
    public static bool IsUseIAPCracker(){
        // Writes the default 0 when the key is missing but does not save it.
        if (!LanraRaGameData.GetInstance().HasKey(_keyList[(int)1]))
            LanraRaGameData.GetInstance().SetInt(_keyList[(int)1], 0);

        // default 0
        return LanraRaGameData.GetInstance().GetInt(_keyList[(int)1]) == 1;
    }

    // void Get
    public static string GetReceipt(){

        // Returns null when no receipt is pending, including after RemoveReceipt has stored an
        // empty string.
        string madeToken = LanraRaGameData.GetInstance().GetString(_keyList[(int)0]);
        if (madeToken == null || madeToken.Length == 0 || madeToken == string.Empty)
            return null;
            
        string receipt = madeToken.Split(GeneralLogicManager.DATA_SER_SPLIT[0])[0];
        if (receipt == null || receipt.Length == 0 || receipt == string.Empty)
            return null;

        return receipt;
    }

    // void Add
    public static void AddReceipt(string receipt, int bankID){

        // The whole DATA_SER_SPLIT string is appended, while readers split on its first character
        // only. For example receipt "ABC" with bank ID 5 gives "ABC", the separator, then "5". Any
        // earlier pending receipt is overwritten.
        string madeToken = receipt + GeneralLogicManager.DATA_SER_SPLIT + bankID.ToString();

        LanraRaGameData.GetInstance().SetString(_keyList[(int)0], madeToken);
        Save();
    }

    // void Remove
    private static void RemoveReceipt(){
        LanraRaGameData.GetInstance().SetString(_keyList[(int)0], string.Empty);
        Save();
    }

    /// <summary>
    /// With no pending receipt or no usable network the callback gets (false, false) right away;
    /// otherwise the session is started and the callback is not called here.
    /// </summary>
    public static void CheckFakePay(){

        string madeToken = LanraRaGameData.GetInstance().GetString(_keyList[(int)0]);
        if (madeToken != null && madeToken.Length != 0 && madeToken != string.Empty){
            
            MonoNetworkManager networkManager = MonoNetworkManager.GetInstance();
            if (networkManager.CanUse()){
                string receipt = madeToken.Split(GeneralLogicManager.DATA_SER_SPLIT[0])[0];
                networkManager.StartSession(new IAPVerifySession(receipt));
                return;
            }
        }

        if (IAP_PURCHASE_VERIFY_CALLBACK != null)
            IAP_PURCHASE_VERIFY_CALLBACK.Call(new object[]{false, false});
    }

    /// <summary>
    /// Grants only when result is true and sign equals the MD5 of "strVerifyToken=" + receipt +
    /// "&amp;uRes=1"; for example a true result adds "1" to the hashed text, a false one "0". The
    /// bank ID comes from the stored pending token, not from the arguments.
    /// </summary>
    public static void VerifyReceipt(string receipt, string sign, bool result){
        
        int resultInt = 0;
        if (result)
            resultInt = 1;

        string verifyDataMd5 = EncryptedPlayerPrefs.Md5("strVerifyToken=" + receipt + "&uRes=" + resultInt);

        if (result && verifyDataMd5.Equals(sign)){

            Debug.Log("Succucess");
            // Add the hard coin to the player
            string madeToken = LanraRaGameData.GetInstance().GetString(_keyList[(int)0]);
            string storedReceipt = madeToken.Split(GeneralLogicManager.DATA_SER_SPLIT[0])[0];
            int bankID = UnityBuiltins.parseInt(madeToken.Split(GeneralLogicManager.DATA_SER_SPLIT[0])[1]);

            // The bank item's type chooses between buying hard coins and converting soft coins.
            // The sounds play only when that step succeeds, and they need a "StoreTab" object in
            // the scene.
            if (BankGeneralLogicData.GetBankType(bankID) == BankGeneralLogicData.HARD_COIN_TYPE){
                bool hasBought = BankGeneralLogic.TryToBuyHardCoin(bankID);
                if (hasBought){
                    (GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)) as MonoStoreTab).GetUIAudioManager().PlaySoundByID(AudioData.UI_GENERAL_BUY_SOUND_ID);
                    (GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)) as MonoStoreTab).GetUIAudioManager().PlaySoundByID(AudioData.UI_CHARGE_FINISHED_SOUND_ID);
                }

            } else if (BankGeneralLogicData.GetBankType(bankID) == BankGeneralLogicData.CONVERT_TYPE){
                bool hasConverted = BankGeneralLogic.TryToConvertSoftCoin(bankID);
                if (hasConverted){
                    (GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)) as MonoStoreTab).GetUIAudioManager().PlaySoundByID(AudioData.UI_GENERAL_BUY_SOUND_ID);
                    (GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)) as MonoStoreTab).GetUIAudioManager().PlaySoundByID(AudioData.UI_CHARGE_FINISHED_SOUND_ID);
                }
            }

            // Reports success before the bank tab is flagged for sync.
            if (IAP_PURCHASE_VERIFY_CALLBACK != null)
                IAP_PURCHASE_VERIFY_CALLBACK.Call(new object[]{true, false});

            (GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)) as MonoStoreTab).GetBankTab().SetNeedSync();

        } else {
            
            // Covers both a false result and a signature that does not match.
            Debug.Log("Failed");

            // throw the receipt
            if (IAP_PURCHASE_VERIFY_CALLBACK != null)
                IAP_PURCHASE_VERIFY_CALLBACK.Call(new object[]{false, true});

            // result is false, indicate fail to use network, or the result not succ
        }
        
        // The pending receipt is cleared on both paths, so CheckFakePay will not send the same
        // receipt again.
        RemoveReceipt();
        Save();  
    }

    /// <summary>
    /// A receipt fails if it is null, shorter than 1024 characters, or listed in
    /// INVALID_TOKEN_LIST; anything else passes.
    /// </summary>
    public static bool VerifyReceiptLocal(string base64Receipt){
        if (base64Receipt == null || (base64Receipt != null && base64Receipt.Length < 1024))
            return false;

        if (VerifyInvalidToken(base64Receipt))
            return false;
        
        return true; 
    }

    /// <summary>
    /// Plain string equality, so one changed character makes a token no longer match.
    /// </summary>
    private static bool VerifyInvalidToken(string token){
        for (int i = 0; i < INVALID_TOKEN_LIST.Length; i ++)
            if (token == INVALID_TOKEN_LIST[i])
                return true;
        
        return false;
    }
}
