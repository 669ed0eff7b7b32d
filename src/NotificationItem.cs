/*
 * Holds one notification: ID, sender ID and nickname, timestamp, a type byte and an extra integer.
 * The full constructor builds the description from localized text by type, inserting the extra
 * value at #1 for both invitation-award types. For FN_AWARD_INVITATION it also replaces the sender
 * nickname with the system-message text. Any other type leaves the description null.
 */
using UnityEngine;
using System.Text.RegularExpressions;

[System.Serializable]
public class NotificationItem
{
    /// <summary>
    /// Only the ID is set; the strings stay null, and type and award stay zero.
    /// </summary>
    public NotificationItem(long id)
    {
        _id         = id;
    }
    public NotificationItem(long id, string senderID, string senderNickname, string timestamp, byte type, int ext1)
    {
        _id             = id;
        _senderID       = senderID;
        _senderNickname = senderNickname;
        _timestamp      = timestamp;
        _type           = type;

        // ext1 is stored for every type, but only the invitation types put it into the
        // description.
        _inviteAward    = ext1;

        if (_type == QueryNotificationListReadPacket.FN_ADD_FRIEND_REQ)
        {
            _desp           = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.WANT_TO_BE_YOUR_FRIEND_TEXT_ID);
        }
        else if (_type == QueryNotificationListReadPacket.FN_AWARD_INVITATION_R)
        {
            _desp           = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.INVITE_LEFT_TEXT_ID);
            // Every #1 in the text is replaced; with ext1 = 3 each #1 becomes 3. Text without #1
            // is kept as is.
            Regex myRegex   = new Regex("#1");
            if (myRegex.IsMatch(_desp))
            {
                _desp = myRegex.Replace(_desp, string.Empty + ext1);
            }
        }
        else if (_type == QueryNotificationListReadPacket.FN_AWARD_INVITATION)
        {
            _desp           = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.INVITE_RIGHT_TEXT_ID);
            Regex myRegex   = new Regex("#1");
            if (myRegex.IsMatch(_desp))
            {
                _desp = myRegex.Replace(_desp, string.Empty + ext1);
            }
            // This overrides the nickname passed in, so GetSender shows the system-message text
            // for this type.
            _senderNickname = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.SYSTEM_MESSAGE_TEXT_ID);
 
        }
    }

    public virtual void SetSenderID(string senderID)
    {
        _senderID = senderID;
    }

    public virtual void SetSenderNickName(string senderNickname)
    {
        _senderNickname = senderNickname;
    }

    public virtual void SetDesp(string desp)
    {
        _desp = desp;
    }

    public virtual void SetTimeStamp(string timestamp)
    {
        _timestamp = timestamp;
    }

    public virtual long GetID()
    {
        return _id;
    }

    public virtual string GetSender()
    {
        // With a null or empty nickname, the result is "ID." plus the sender ID, for example
        // "ID.1001". A null sender ID gives just "ID.".
        if (_senderNickname != null && _senderNickname.Length > 0)
            return _senderNickname;

        return "ID." + _senderID;
    }

    public virtual string GetSenderID()
    {
        return _senderID;
    }

    public virtual string GetSenderNickName()
    {
        return _senderNickname;
    }

    public virtual string GetDesp()
    {
        return _desp;
    }

    public virtual string GetTimeStamp()
    {
        return _timestamp;
    }

    public virtual int GetNotificationType()
    {
        // The stored byte is widened to int.
        return _type;
    }

    public virtual int GetInviteAward()
    {
        return _inviteAward;
    }

    // private
    private string  _senderID;
    private string  _senderNickname;
    private string  _desp;
    private string  _timestamp;
    private long    _id;
    private byte    _type;

    private int     _inviteAward;
}
