/*
 * A battle button that spawns one character type. Init(id) must run first: it finds the child
 * texts and image and, for a non-zero id, loads the character's cooldown, oil and population costs
 * and remaining count. Release spends the costs through ResourcesExpend, spawns through the match
 * room in networked battles or through the local BattleManager otherwise, then lowers the count
 * and starts the cooldown. Update runs the cooldown down through OnCD. An id of 0 leaves an empty
 * slot, which Update and the information panel ignore.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpawnFriendUI : MonoBehaviour
{
    public enum SpawnType { Tank,Plane,Soldier};

    /// <summary>CD </summary>
    public float CD;

    public int id;

    /// <summary> people added per concision </summary>
    public int expendPeople;

    public int expendOil;

    public Image cdImage;

    public Text numText;
    public Text nameText;

    public Image charImage;

    private Image armourSprite;
    private Image attackSprite;
    public BattleAssetUI combatResources;

    private float currentCD;

    private bool isCooling;
    private DGButton butt;
    private BattleAssetManager bam;
    CharacterItem characterItem;

    // Start is called before the first frame update
    void Start()
    {
        bam = BattleAssetManager.Instance;
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing happens until Init has bound a character.
        if (characterItem!=null) {
            if (characterItem.info.num <= 0)
            {
                // Running out disables the button; Release also checks the count, so a click with
                // none left does nothing.
                butt.interactable = false;
            }
            OnCD();
        }
    }
    public void OnCD()
    {
        if (!isCooling) { return; }
        currentCD -= Time.deltaTime;
        // Fill runs from 1 down to 0; with CD 5, it is 0.6 after 2 seconds.
        cdImage.fillAmount = currentCD / CD;
        if (currentCD <= 0)
        {
            isCooling = false;
            butt.interactable = true;
            // The timer is reset to the full CD, ready for the next release.
            currentCD = CD;
            cdImage.enabled = false;
        }
    }


    // Release soldiers
    public void Release()
    {
        if (characterItem.info.num > 0)
        {
            // Costs are checked and taken before spawning; if any check fails, nothing spawns and
            // the count is unchanged.
            if (!ResourcesExpend()) return;

            // Any state other than Standalone spawns through the local network player, which only
            // sends a Spawn message.
            if(BattleManager.state != BattleManagerState.Standalone)
            {
                MatchRoom.Instance.localPlayer.SpawnCharacter(id);
            }
            else
            {
                Singleton<BattleManager>.instance.SpawnCharacter(id);
            }
          

            // Population is added only while it is still under the limit.
            if (combatResources.assetManager.info.people < combatResources.assetManager.info.peopleLimit)
            {
                combatResources.assetManager.info.people += expendPeople;
            }
            characterItem.info.num--;

            butt.interactable = false;
            isCooling = true;
            cdImage.enabled = true;

            numText.text = characterItem.info.num + string.Empty;
        }
    }

    /// <summary>  Resource check and consumption </summary>
    public bool ResourcesExpend()
    {
        int people = combatResources.assetManager.info.people;
        int oil = combatResources.assetManager.info.oil;

        // This first check compares the cost with the shared manager's maxPeople, and on failure
        // it also disables every sibling button.
        if (expendPeople > bam.info.maxPeople)
        {
            SetButtonsState();
            UIGameConsole.AddMessage("not enough population");
            return false;
        }

        if (oil < expendOil)
        {
            UIGameConsole.AddMessage("not enough oil,please wait...");
            return false;
        }

        // Remaining room is limit minus current people: limit 20, people 18 and cost 3 are
        // refused, because 3 is more than 2.
        if (expendPeople > combatResources.assetManager.info.peopleLimit-people) {
            UIGameConsole.AddMessage("The population has reached the upper limit");
            return false;
        }

        ExpendAssets();

        return true;
    }


    // Init
    public void Init(int id)
    {
        this.id = id;
        butt = GetComponent<DGButton>();
        cdImage.enabled = false;

        // Children named TankNum, Name and Image must exist, or Find returns null and GetComponent
        // throws.
        numText = transform.Find("TankNum").GetComponent<Text>();
        nameText = transform.Find("Name").GetComponent<Text>();
        charImage = transform.Find("Image").GetComponent<Image>();

        // Id 0 marks an empty slot: the image becomes fully transparent and characterItem stays
        // null.
        if (id == 0) {
            charImage.sprite = null;
            charImage.color = new Color(1, 1, 1, 0);
            nameText.text = string.Empty;
            return;
        }

        characterItem = GameController.core.gameResources.GetCharacterItem(id);

        charImage.sprite = SpriteMgr.GetCharacterSprite(id,false);
        nameText.text = characterItem.info._name;

        CD = characterItem.info.CD;
        expendOil = characterItem.info.expendOilNum;
        expendPeople = characterItem.info.expendPeopleNum;

        numText.text = characterItem.info.num + string.Empty;

        currentCD = CD;

    }

    void ExpendAssets()
    {

        if (bam != null)
        {
            // Population comes out of the shared manager's maxPeople, the value the first check in
            // ResourcesExpend reads.
            bam.info.maxPeople -= expendPeople;
        }

        combatResources.assetManager.info.oil -= expendOil;
    }

    /// <summary> Set button interactive state</summary>
    void SetButtonsState()
    {
        Transform parent = transform.parent;
        for (int i = 0; i < parent.childCount; i++) {
            // Every sibling with a Button, this one included, is disabled.
            Button button = parent.GetChild(i).GetComponent<Button>();
            if (button != null) button.interactable = false;
        }
    }

    /// <summary> Show calls in the information column </summary>
    public void ShowDiscribeToInformationPanel()
    {
        if (id == 0)
        {
            return;
        }
        InformationBar informationBar = InformationBar.Instance;
        if (informationBar != null) {
            informationBar.ShowInformation(GameController.core.gameResources.GetCharacterItem(id).info);
        }
    }
}
