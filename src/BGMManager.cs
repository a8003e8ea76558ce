/*
 * Plays one looping background track picked at random from Resources when the scene starts, and
 * keeps its volume in step with the GameSetting BGM switch through an event subscription that
 * OnDestroy undoes. The dscore event onStationDie stops playback.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class BGMManager : MonoBehaviour
{
    private AudioSource source;
    public int num = 10;
    public string path = "Sound/BGM/";
    public float valume = 0.8f;

    // Use this for initialization
    private void Start()
    {
        source = GetComponent<AudioSource>();
        dscore.EventModule.registerOut("onStationDie", this, "onStationDie");

        GameSetting.Instance.onBGMSwitchChangedEvent += GameSetting_onBGMSwitchChangedEvent;

        // The int overload of Random.Range excludes its upper bound, so with num = 10 the index is
        // 1 to 9 and the load path becomes, for example, Sound/BGM/4.
        int n = Random.Range(1, num);
        var clip = (AudioClip)Resources.Load(path + n);
        source.volume = valume;
        if (!GameSetting.Instance.BGMSwitch)
        {
            source.volume = 0;
        }

        source.clip = clip;
        source.loop = true;
        source.Play();
    }

    private void GameSetting_onBGMSwitchChangedEvent(bool t)
    {
        if (t)
        {
            source.volume = valume;
        }
        else
        {
            source.volume = 0;
        }
    }

    public void onStationDie(BaseCharacter character)
    {
        source.Stop();
    }

    void OnDestroy()
    {
        dscore.EventModule.deregisterOut(this);

        GameSetting.Instance.onBGMSwitchChangedEvent -= GameSetting_onBGMSwitchChangedEvent;
    }
}
