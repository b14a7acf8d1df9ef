/*
 * Drives the ship and skin store on the ship selection screen. Awake loads skin ownership flags
 * from PlayerPrefs, and Start then finds its UI objects by scene name, loads the saved currency,
 * and replays the saved ship and skin through the same handlers the buttons call, so ownership
 * must already be known by then. Ship handlers swap the turret mesh, textures and text; skin
 * handlers highlight a button and recolour the ship; UnlockSkinPressed spends currency. Each
 * change is mirrored into GameManagerShipSelect, and this class itself writes nothing back to
 * PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShipSelectStore : MonoBehaviour {

    Text currencyText;
    GameManagerShipSelect gameManager;
    ShipSelectButtons shipSelect;

    /// <summary>
    /// Enabled only while the previewed skin is not owned; the skin handlers and a purchase toggle
    /// it.
    /// </summary>
    Button buySkinButton;

    /// <summary>
    /// Ship selection changes the turret object's mesh, while skin selection changes the ship
    /// object's material.
    /// </summary>
    GameObject shipModel, turretModel;

    Text shipName, shipDescription, weaponName, weaponDescription;

    //Player information
    [Header("Player information")]
    public int upgradeCurrency = 0;
    [ReadOnly]
    public int shipSelected = 1;
    /// <summary>
    /// Tracks the previewed skin, owned or not, and decides which case UnlockSkinPressed runs.
    /// </summary>
    [ReadOnly]
    public int selectedSkin = 1;

    //Player information, skins
    private bool
        skin1Unlocked = true,
        skin2Unlocked = false,
        skin3Unlocked = false,
        skin4Unlocked = false,
        skin5Unlocked = false;

    //Options
    [Header("Options")]
    public bool turretChangesMaterial = false;
    
    //Prices
    [Header("Prices")]
    public List<int> skinPrice = new List<int>();

    //Unlock components
    [Header("Unlock components")]
    public List<Image> currencySymbolList = new List<Image>();
    /// <summary>
    /// Indexed by skin number minus one, like unlockSkinButtons, shipMaterial and skinPrice;
    /// currencySymbolList instead starts at skin 2, so skin n uses its entry n minus 2.
    /// </summary>
    public List<Text> unlockTextList = new List<Text>();
    public List<Button> unlockSkinButtons = new List<Button>();

    //SHIP / TURRET
    [Header("Ship turret")]
    public List<Mesh> shipMesh = new List<Mesh>();
    /// <summary>
    /// Needs at least five textures, indices 0 to 4, because the ship handlers pick from that
    /// range; shipMesh needs four meshes, one per ship.
    /// </summary>
    public List<Texture> listOfMatTextures = new List<Texture>();

    //SHIP / MATERIALS
    [Header("Ship materials")]
    public List<Material> shipMaterial = new List<Material>();

    /// <summary>
    /// Runs before Start, so the skin handlers that Start calls already see stored ownership.
    /// PlayerPrefs.GetInt gives 0 for a missing key, which leaves a flag at its default; flags are
    /// only ever set true here.
    /// </summary>
    void Awake()
    {

        if (PlayerPrefs.GetInt("skin1Unlocked") == 1)
            skin1Unlocked = true;

        if (PlayerPrefs.GetInt("skin2Unlocked") == 1)
            skin2Unlocked = true;

        if (PlayerPrefs.GetInt("skin3Unlocked") == 1)
            skin3Unlocked = true;

        if (PlayerPrefs.GetInt("skin4Unlocked") == 1)
            skin4Unlocked = true;

        if (PlayerPrefs.GetInt("skin5Unlocked") == 1)
            skin5Unlocked = true;

    }

    // Use this for initialization
    void Start ()
    {

        // GameObject.Find returns null when no active object has the name, and GetComponent on
        // that null then throws, so each named object must exist and be active.
        currencyText = GameObject.Find("CurrencyText").GetComponent<Text>();
        
        buySkinButton = GameObject.Find("ButtonBuySkin").GetComponent<Button>();
        // The game manager receives every selection and purchase made on this screen.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManagerShipSelect>();
        shipSelect = GameObject.Find("UICanvas").GetComponent<ShipSelectButtons>();

        shipModel = GameObject.Find("Ship");
        turretModel = GameObject.Find("Turret");

        shipName = GameObject.Find("ShipName").GetComponent<Text>();
        shipDescription = GameObject.Find("ShipDescription").GetComponent<Text>();

        weaponDescription = GameObject.Find("WeaponDescription").GetComponent<Text>();
        weaponName = GameObject.Find("WeaponName").GetComponent<Text>();

        // A missing key yields 0 coins.
        upgradeCurrency = PlayerPrefs.GetInt("upgradeCurrency");
        currencyText.text = upgradeCurrency.ToString();
        gameManager.upgradeCurrency = upgradeCurrency;

        // Dims every skin button to half alpha; the skin handler called below repeats this and
        // brings the chosen one back to full alpha.
        for (int i = 0; i < unlockSkinButtons.Count; ++i)
        {
            unlockSkinButtons[i].GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
        }

        // Any stored value outside 1 to 4, including 0 for a missing key, falls back to ship 1.
        int whichShip = PlayerPrefs.GetInt("shipSelected");

        if (whichShip == 1)
        {
            Ship1Pressed();
        }
        else if (whichShip == 2)
        {
            Ship2Pressed();
        }
        else if (whichShip == 3)
        {
            Ship3Pressed();
        }
        else if (whichShip == 4)
        {
            Ship4Pressed();
        }
        else
            Ship1Pressed(); //default

        //Skins
        int whichSkin = PlayerPrefs.GetInt("skinSelected");

        // Same fallback for skins: anything outside 1 to 5 selects skin 1. A saved skin that is
        // not owned is still previewed, with the buy button enabled.
        if (whichSkin == 1)
        {
            Skin1Pressed();
        }
        else if (whichSkin == 2)
        {
            Skin2Pressed();
        }
        else if (whichSkin == 3)
        {
            Skin3Pressed();
        }
        else if (whichSkin == 4)
        {
            Skin4Pressed();
        }
        else if (whichSkin == 5)
        {
            Skin5Pressed();
        }
        else
            Skin1Pressed(); //default
            

        // Skin 1 has no price label to clear; owned skins 2 to 5 hide their currency symbol and
        // show UNLOCKED.
        if (skin2Unlocked)
        {
            currencySymbolList[0].enabled = false;
            unlockTextList[1].text = "UNLOCKED";
        }

        if (skin3Unlocked)
        {
            currencySymbolList[1].enabled = false;
            unlockTextList[2].text = "UNLOCKED";
        }

        if (skin4Unlocked)
        {
            currencySymbolList[2].enabled = false;
            unlockTextList[3].text = "UNLOCKED";
        }

        if (skin5Unlocked)
        {
            currencySymbolList[3].enabled = false;
            unlockTextList[4].text = "UNLOCKED";
        }

    }

    //SKIN BUY
    public void UnlockSkinPressed()
    {
        // Only cases 2 to 5 exist, so with skin 1 selected a press does nothing and plays no
        // sound.
        switch (selectedSkin)
        {
            case 2:
                // Buys only if the skin is not yet owned and the balance covers the price: with
                // 500 coins and skinPrice[1] at 300 the balance becomes 200; with 250 coins
                // nothing changes and the back sound plays.
                if (skin2Unlocked == false  && upgradeCurrency >= skinPrice[1])
                {
                    upgradeCurrency -= skinPrice[1];
                    skin2Unlocked = true;

                    // Mirrors the new balance, ownership and selection into the game manager; the
                    // skin handlers do this only for skins already owned.
                    gameManager.upgradeCurrency = upgradeCurrency;
                    gameManager.skin2Unlocked = true;
                    gameManager.selectedSkin = 2;

                    currencyText.text = upgradeCurrency.ToString();
                    currencySymbolList[0].enabled = false;
                    unlockTextList[1].text = "UNLOCKED";
                    // The previewed skin is now owned, so there is nothing left to buy.
                    buySkinButton.interactable = false;

                    // The UI canvas component gives audible feedback: the buy sound on success,
                    // the back sound on refusal.
                    shipSelect.PlayBuySFX();
                }
                else
                    shipSelect.PlayBackSFX();

                break;
            case 3:
                if (skin3Unlocked == false && upgradeCurrency >= skinPrice[2])
                {
                    upgradeCurrency -= skinPrice[2];
                    skin3Unlocked = true;

                    gameManager.upgradeCurrency = upgradeCurrency;
                    gameManager.skin3Unlocked = true;
                    gameManager.selectedSkin = 3;

                    currencyText.text = upgradeCurrency.ToString();
                    currencySymbolList[1].enabled = false;
                    unlockTextList[2].text = "UNLOCKED";
                    buySkinButton.interactable = false;
                    shipSelect.PlayBuySFX();
                }
                else
                    shipSelect.PlayBackSFX();

                break;
            case 4:
                if (skin4Unlocked == false && upgradeCurrency >= skinPrice[3])
                {
                    upgradeCurrency -= skinPrice[3];
                    skin4Unlocked = true;

                    gameManager.upgradeCurrency = upgradeCurrency;
                    gameManager.skin4Unlocked = true;
                    gameManager.selectedSkin = 4;

                    currencyText.text = upgradeCurrency.ToString();
                    currencySymbolList[2].enabled = false;
                    unlockTextList[3].text = "UNLOCKED";
                    buySkinButton.interactable = false;
                    shipSelect.PlayBuySFX();
                }
                else
                    shipSelect.PlayBackSFX();

                break;
            case 5:
                if (skin5Unlocked == false && upgradeCurrency >= skinPrice[4])
                {
                    upgradeCurrency -= skinPrice[4];
                    skin5Unlocked = true;

                    gameManager.upgradeCurrency = upgradeCurrency;
                    gameManager.skin5Unlocked = true;
                    gameManager.selectedSkin = 5;

                    currencyText.text = upgradeCurrency.ToString();
                    currencySymbolList[3].enabled = false;
                    unlockTextList[4].text = "UNLOCKED";
                    buySkinButton.interactable = false;
                    shipSelect.PlayBuySFX();
                }
                else
                    shipSelect.PlayBackSFX();

                break;
        }

    }

    //SKIN SELECT
    public void Skin1Pressed()
    {

        // Each skin handler first dims all buttons and then lights its own, so only the chosen
        // skin's button shows at full alpha.
        for (int i = 0; i < unlockSkinButtons.Count; ++i)
        {
            unlockSkinButtons[i].GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
        }

        selectedSkin = 1;
        unlockSkinButtons[0].GetComponent<Image>().color = new Color(1, 1, 1, 1);
        // The material is applied even for a locked skin, so it can be previewed before buying.
        shipModel.GetComponent<Renderer>().material = shipMaterial[0];

        // Only an owned skin reaches the game manager; previewing a locked one leaves the
        // manager's previous skin in place and enables the buy button for UnlockSkinPressed.
        if (skin1Unlocked == true)
        {
            gameManager.selectedSkin = 1;
            buySkinButton.interactable = false;
        }
        else
        {
            buySkinButton.interactable = true;
        }

    }

    public void Skin2Pressed()
    {

        for (int i = 0; i < unlockSkinButtons.Count; ++i)
        {
            unlockSkinButtons[i].GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
        }

        selectedSkin = 2;
        unlockSkinButtons[1].GetComponent<Image>().color = new Color(1, 1, 1, 1);
        shipModel.GetComponent<Renderer>().material = shipMaterial[1];

        // Skin 2 starts locked, so without a stored unlock this branch enables buying.
        if (skin2Unlocked == true)
        {
            gameManager.selectedSkin = 2;
            buySkinButton.interactable = false;
        }
        else
        {
            buySkinButton.interactable = true;
           
        }

    }

    public void Skin3Pressed()
    {

        for (int i = 0; i < unlockSkinButtons.Count; ++i)
        {
            unlockSkinButtons[i].GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
        }

        selectedSkin = 3;
        unlockSkinButtons[2].GetComponent<Image>().color = new Color(1, 1, 1, 1);
        shipModel.GetComponent<Renderer>().material = shipMaterial[2];

        if (skin3Unlocked == true)
        {
            gameManager.selectedSkin = 3;
            buySkinButton.interactable = false;
        }
        else
        {
            buySkinButton.interactable = true;
        }

    }

    public void Skin4Pressed()
    {

        for (int i = 0; i < unlockSkinButtons.Count; ++i)
        {
            unlockSkinButtons[i].GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
        }

        selectedSkin = 4;
        unlockSkinButtons[3].GetComponent<Image>().color = new Color(1, 1, 1, 1);
        shipModel.GetComponent<Renderer>().material = shipMaterial[3];

        if (skin4Unlocked == true)
        {
            gameManager.selectedSkin = 4;
            buySkinButton.interactable = false;
        }
        else
        {
            buySkinButton.interactable = true;
            
        }
    }

    public void Skin5Pressed()
    {

        for (int i = 0; i < unlockSkinButtons.Count; ++i)
        {
            unlockSkinButtons[i].GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
        }

        selectedSkin = 5;
        unlockSkinButtons[4].GetComponent<Image>().color = new Color(1, 1, 1, 1);
        shipModel.GetComponent<Renderer>().material = shipMaterial[4];

        if (skin5Unlocked == true)
        {
            gameManager.selectedSkin = 5;
            buySkinButton.interactable = false;
        }
        else
        {
            buySkinButton.interactable = true;
        }
    }

    //SHIP SELECT
    public void Ship1Pressed()
    {

        // Ships differ by turret mesh and by the textures on turret material slots 1 and 2; slot 0
        // always gets texture 0.
        turretModel.GetComponent<MeshFilter>().mesh = shipMesh[0];

        // Renderer.materials hands back this renderer's own material instances, so the texture
        // change stays on this turret; the renderer needs at least three material slots.
        turretModel.GetComponent<Renderer>().materials[0].mainTexture = listOfMatTextures[0];
        // Texture picks for slots 1 and 2: ship 1 uses 4 and 4, ship 2 uses 4 and 3, ship 3 uses 2
        // and 2, ship 4 uses 1 and 4.
        turretModel.GetComponent<Renderer>().materials[1].mainTexture = listOfMatTextures[4];
        turretModel.GetComponent<Renderer>().materials[2].mainTexture = listOfMatTextures[4];

        shipName.text = "PROTOTECH CRUISER";
        shipDescription.text = "The ProtoTech Cruiser is one of the most popular ships for small-crew expeditions." + "\n\n" +

                                "It is equipped with a standard blaster which has a rapid fire-rate and does an average amount of damage.";

        weaponName.text = "BLASTER";
        weaponDescription.text = "- Rapid fire-rate" + "\n" +
                                 "- Average damage";

        // Unlike skins, the ship choice goes to the game manager with no ownership check; numbers
        // 1 to 4 match the values Start reads back.
        gameManager.selectedShip = 1;
    }

    public void Ship2Pressed()
    {

        turretModel.GetComponent<MeshFilter>().mesh = shipMesh[1];

        turretModel.GetComponent<Renderer>().materials[0].mainTexture = listOfMatTextures[0];
        turretModel.GetComponent<Renderer>().materials[1].mainTexture = listOfMatTextures[4];
        turretModel.GetComponent<Renderer>().materials[2].mainTexture = listOfMatTextures[3];

        shipName.text = "PROTOTECH BEAM";
        shipDescription.text = "The ProtoTech Beam is a slower and heavier model - one that sacrifices power for consistency."
        + "\n\n" + "It is equipped with a laser which does an increasing amount of damage at a constant rate.";

        weaponName.text = "LASER BEAM";
        weaponDescription.text = "- Constant fire-rate" + "\n" +
                                 "- Low start damage";

        gameManager.selectedShip = 2;
    }

    public void Ship3Pressed()
    {

        turretModel.GetComponent<MeshFilter>().mesh = shipMesh[2];

        turretModel.GetComponent<Renderer>().materials[0].mainTexture = listOfMatTextures[0];
        turretModel.GetComponent<Renderer>().materials[1].mainTexture = listOfMatTextures[2];
        turretModel.GetComponent<Renderer>().materials[2].mainTexture = listOfMatTextures[2];

        shipName.text = "PROTOTECH HYPER";
        shipDescription.text = "The ProtoTech Hyper is used only by the best pilots." + "\n\n" +
                                "Its thin barrel allows for precise aiming at the cost of fire rate." + "\n\n" +
                                "It is equipped with a powerful gauss rifle that causes massive damage.";
        weaponName.text = "GAUSS RIFLE";
        weaponDescription.text = "- Low fire-rate" + "\n" +
                                 "- High damage" + "\n" +
                                 "- Penetrates enemies";

        gameManager.selectedShip = 3;
    }

    public void Ship4Pressed()
    {

        turretModel.GetComponent<MeshFilter>().mesh = shipMesh[3];

        turretModel.GetComponent<Renderer>().materials[0].mainTexture = listOfMatTextures[0];
        turretModel.GetComponent<Renderer>().materials[1].mainTexture = listOfMatTextures[1];
        turretModel.GetComponent<Renderer>().materials[2].mainTexture = listOfMatTextures[4];

        shipName.text = "PROTOTECH FREEZE";
        shipDescription.text = "The ProtoTech Freeze is designed for close quarter combat." + "\n\n" +
                                "Its sub-zero particles slows enemies down to a halt, freezing them in place." + "\n\n" +
                                "Dashing into them in this state inflicts no self damage.";
        weaponName.text = "FREEZE RAY";
        weaponDescription.text = "- High fire-rate" + "\n" +
                                 "- Low damage" + "\n" +
                                 "- Short range" + "\n" +
                                 "- Slows enemies";

        gameManager.selectedShip = 4;
    }

}
