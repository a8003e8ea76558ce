/*
 * Exposes the sound switches of one GameOption record through a static instance set in Awake. Each
 * property setter writes the new value, saves it and raises that switch's change event.
 */
using dscore;
using UnityEngine;

public class GameSetting : MonoBehaviour {
    private static GameSetting instance;

    public static GameSetting Instance {
        get {
            return instance;
        }
    }

    public bool BGMSwitch {
        get { return gameOption.bgmSwitch; }
        set {
            gameOption.bgmSwitch = value;
            this.Save();
            if (onBGMSwitchChangedEvent != null) {
                onBGMSwitchChangedEvent(gameOption.bgmSwitch);
            }
        }
    }

    public bool AudioEffectSwitch {
        get { return gameOption.audioEffectSwitch; }
        set {
            gameOption.audioEffectSwitch = value;
            this.Save();
            if (onAudioEffectSwitchChangedEvent != null) {
                onAudioEffectSwitchChangedEvent(gameOption.audioEffectSwitch);
            }
        }
    }

    private GameOption gameOption;

    public event m_EventHandler<bool> onBGMSwitchChangedEvent;
    public event m_EventHandler<bool> onAudioEffectSwitchChangedEvent;

    /// <summary>
    /// Unlike the property setters, this sets both flags without saving or raising events; call
    /// Save to persist them.
    /// </summary>
    public void Option(bool bgmSwitch, bool effectAudioSwitch) {
        gameOption.bgmSwitch = bgmSwitch;
        gameOption.audioEffectSwitch = effectAudioSwitch;
    }

    private void Awake() {
        instance = this;
        gameOption = new GameOption();
        // dbid is set before Load so that loadFromDB reads this record.
        gameOption.dbid = 1;
        this.Load();
    }


    private void Load() {
        gameOption.loadFromDB();
    }

    public void Save() {
        gameOption.writeToDB();
    }
}
