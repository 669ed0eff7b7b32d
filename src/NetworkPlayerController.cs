/*
 * Replays button presses and facing changes for a player driven over the network: AddButtonEvent
 * queues each press followed by a release. Core, called once per frame, pops one entry per button,
 * exposes it through GetButtonStateByID and applies the facing to the player given by SetPlayer,
 * mirroring the move angle when it points the other way. Move angle and the moving flag are set
 * directly from outside.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable()]
internal class ButtonAndFacing {
    /// <summary>
    /// Left at its default 0, meaning the entry carries no facing.
    /// </summary>
    [System.NonSerialized()]
    public static int FACING_DONTSET;

    [System.NonSerialized()]
    public static int FACING_RIGHT = 1;

    [System.NonSerialized()]
    public static int FACING_LEFT = 2;
    public int state;
    public int facing;

    public ButtonAndFacing(int aState, int aFacing)
    {
        state = aState;
        facing = aFacing;
    }
}

[System.Serializable()]
public class NetworkPlayerController : IController {
    private int _moveAngle;
    private bool _moving;
    private int[] _buttonStates;
    private List<ButtonAndFacing>[] _buttonBuffer;
    private BasicPlayer _player;

    public NetworkPlayerController()
    {
        _buttonStates = new int[] { GlobalVars.BUTTON_INACTIVE, GlobalVars.BUTTON_INACTIVE, GlobalVars.BUTTON_INACTIVE, GlobalVars.BUTTON_INACTIVE };
        // Button IDs run from 1 to 3, so slot 0 of this array and of _buttonStates is never used.
        _buttonBuffer = new List<ButtonAndFacing>[4];
        for (int i = 1; i <= 3; i++) {
            _buttonBuffer[i] = new List<ButtonAndFacing>();
        }
    }

    public virtual int GetButtonStateByID(int btnID)
    {
        // Only IDs 1 to 3 are accepted; anything else throws.
        if (btnID < 1 || btnID > 3) {
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        return _buttonStates[btnID];
    }

    public virtual void Core()
    {
        bool facingChanged = false;
        for (int buttonID = 1; buttonID <= 3; buttonID++) {
            List<ButtonAndFacing> buffer = _buttonBuffer[buttonID];
            if (buffer.Count == 0) {
                continue;
            }
            // An empty buffer is skipped, so a button keeps its last state until a new entry
            // arrives.
            _buttonStates[buttonID] = buffer[0].state;
            if (_player != null && !facingChanged) { // 如果在这一帧中朝向已经改变过了就不再改变了
                int newFacing = buffer[0].facing;
                if (newFacing != ButtonAndFacing.FACING_DONTSET) {
                    _player.ForceFaceLeft(newFacing == ButtonAndFacing.FACING_LEFT);
                    if (_moving) {
                        if (newFacing == ButtonAndFacing.FACING_LEFT && Mathf.Abs(_moveAngle) < 90) {
                            // While moving, the angle is mirrored across the vertical axis when it
                            // points against the new facing: facing left turns 30 into 150 and -30
                            // into -150, facing right turns 150 into 30; exactly ±90 is left as
                            // is.
                            _moveAngle = (_moveAngle <= 0) ? -(180 + _moveAngle) : (180 - _moveAngle);
                        } else if (newFacing == ButtonAndFacing.FACING_RIGHT && Mathf.Abs(_moveAngle) > 90) {
                            _moveAngle = (_moveAngle <= 0) ? -(180 + _moveAngle) : (180 - _moveAngle);
                        }
                    }
                    facingChanged = true;
                }
            }

            // One entry is consumed per button per frame, so queued events play out on successive
            // frames.
            buffer.RemoveAt(0);
        }
    }

    public virtual int GetMoveAngle()
    {
        return _moveAngle;
    }

    public virtual bool IsMoving()
    {
        return _moving;
    }

    public virtual void SetMoveAngle(int newAngle)
    {
        _moveAngle = newAngle;
    }

    public virtual void SetMoving(bool newMoving)
    {
        _moving = newMoving;
    }

    public virtual void SetPlayer(BasicPlayer aPlayer)
    {
        _player = aPlayer;
    }

    public virtual void AddButtonEvent(int btnID, int @event, bool facingLeft)
    {
        // Each event is followed by a release with no facing, so every queued press lasts exactly
        // one Core frame before the button goes inactive; btnID must be 1 to 3.
        _buttonBuffer[btnID].Add(new ButtonAndFacing(@event, !facingLeft ? ButtonAndFacing.FACING_RIGHT : ButtonAndFacing.FACING_LEFT));
        _buttonBuffer[btnID].Add(new ButtonAndFacing(GlobalVars.BUTTON_INACTIVE, ButtonAndFacing.FACING_DONTSET));
    }
}
