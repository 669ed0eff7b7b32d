/*
 * Sends a reaction to one notification, identified by its message ID and an action byte, then
 * reads one reply. On Destroy, while FriendGeneralLogic is still waiting, the reply sets the
 * answer status to RECEIVED and chooses the return code.
 */
using System;
using System.Net.Sockets;

    [Serializable]
    public class AnswerNotificationSession : BaseSession {
        private string _strUUID;
        /// <summary>
        /// Kept so Destroy can check that the reply answers this same notification.
        /// </summary>
        private long _messageId;
        private byte _actType;
        private AnswerNotificationReadPacket _recvPack;

        public AnswerNotificationSession(string uuid, long messageid, byte actType):base(CommandType.REACT_NOTIFI_SESSION)
        {
            _sessionTimeOutLimit = NetworkConstants.DEFAULT_SESSION_TIME_OUT_LIMIT;
            _strUUID = uuid;
            _messageId = messageid;
            _actType = actType;
        }

        protected override bool RunToDo(){
            AnswerNotificationWritePacket p = new AnswerNotificationWritePacket(_strUUID, _messageId, _actType);
            if (!NetworkOperation.SendPack(_stream, p))
                return false;
            UnityEngine.Debug.Log("Send Answer Notification Successfully!");
            byte[] buffer = RecvBuffer();
        
            _recvPack = NetworkOperation.UnPack(buffer) as AnswerNotificationReadPacket;
            if (_recvPack == null)
                return false;
        
            return true;
        }

        public override void Destroy(){
            if (_recvPack != null && FriendGeneralLogic.GetAnswerNotificationStatus() == FriendGeneralLogic.WAITING)
            {
                FriendGeneralLogic.SetAnswerNotificationStatus(FriendGeneralLogic.RECEIVED);
                // A reply whose message ID differs from the one sent is recorded as
                // ANSWER_NOTI_FAIL instead of the server's return code; for example, sending 42
                // and receiving 41 counts as a failure.
                if (_recvPack.GetMessageID() != _messageId)
                    FriendGeneralLogic.SetAnswerNotificationRetCode(FriendGeneralLogic.ANSWER_NOTI_FAIL);
                else
                    FriendGeneralLogic.SetAnswerNotificationRetCode(_recvPack.GetRetCode());
            }
            base.Destroy();
        }
    }
