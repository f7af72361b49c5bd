/*
 * Drives the car selection screen: it shows the saved car and paint, previews other cars and
 * paints, and enables the start button only for items owned according to PlayerPrefs. SelectCar
 * and SelectMaterial set currentPrice through SetPriceText, and Unlock spends that price. Whether
 * the car list (content) or a paint list is visible tells Unlock if a body or a paint is being
 * bought. LaunchGame stores the indices that GameManager reads when a level starts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
#pragma warning disable

public class CarSelect : MonoBehaviour
{
    [SerializeField] private SceneFader fader;
    [SerializeField] private GameObject car;
    [SerializeField] private Mesh[] mesh;
    [SerializeField] private Material[] materials;
    [SerializeField] private Button start, getCoinsButton;
    [SerializeField] private GameObject getCoinsButtonGO;

    [SerializeField] private GameObject unlock;
    [SerializeField] private Text unlockText;
    [SerializeField] private Text gem;

    [SerializeField] private GameObject meshCanvas;
    [SerializeField] private GameObject content;
    [SerializeField] private GameObject sedanMat, taxiMat, policeMat;
    [SerializeField] private AudioSource carEngineStart;

    /// <summary>
    /// Indices into mesh and materials; LaunchGame saves them under selectedCar and selectedMat.
    /// </summary>
    private int selectedCarID;
    private int selectedMaterialID;
    private int gemCount;
    private int currentPrice;

    /// <summary>
    /// One-shot flags set inside a single SelectCar or SelectMaterial call and cleared at its end,
    /// so they never carry over between calls.
    /// </summary>
    private bool meshEquipped=false;
    private bool matEquipped=false;

    [SerializeField] private int taxiPrice=25;
    [SerializeField] private int policePrice=50;
    [SerializeField] private int sedanColorPrice=5;
    [SerializeField] private int taxiColorPrice=10;
    [SerializeField] private int policeColorPrice=15;
    void Start()
    {
        // The saved indices must stay within mesh and materials, or these lookups throw when the
        // scene opens.
        car.GetComponent<MeshFilter>().sharedMesh=mesh[PlayerPrefs.GetInt("selectedCar",0)];
        selectedCarID=PlayerPrefs.GetInt("selectedCar",0);
        car.GetComponent<MeshRenderer>().material=materials[PlayerPrefs.GetInt("selectedMat",0)];
        selectedMaterialID=PlayerPrefs.GetInt("selectedMat",0);
        RefreshGem();
        // Ad readiness is sampled once, so the coin button's interactable state is not updated
        // later in the scene.
        if (Advertisement.IsReady()){
            getCoinsButton.interactable = true;
        }else {
            getCoinsButton.interactable = false;
        }
    }

    public void SelectCar(int carID) {
        selectedCarID=carID;
        car.GetComponent<MeshFilter>().sharedMesh=mesh[carID];
        // A body change always resets the paint to index 0, which SelectMaterial treats as owned
        // for every car.
        car.GetComponent<MeshRenderer>().material=materials[0];
        selectedMaterialID=0;
        // Body ownership is stored under the car ID as a string key, for example taxi 1 under key
        // "1"; the sedan, ID 0, is always owned.
        if (PlayerPrefs.GetInt(carID.ToString())==1 || carID==0){
            start.interactable=true;
            unlock.SetActive(false);
            meshEquipped=true;
        }else{
            start.interactable=false;
            unlock.SetActive(true);
        }
        SetPriceText(carID);
        // Only an owned body opens its paint list and hides the car list; a locked body keeps the
        // car list up so Unlock buys the body.
        if (meshEquipped==true){
            content.SetActive(false);
            switch (carID)
            {
                case 0:
                    sedanMat.SetActive(true);
                    break;
                case 1:
                    taxiMat.SetActive(true);
                    break;
                case 2:
                    policeMat.SetActive(true);
                    break;
                default:
                    break;
            }
        }
        meshEquipped=false;
    }

    public void SelectMaterial(int materialID) {
        selectedMaterialID=materialID;
        car.GetComponent<MeshRenderer>().material=materials[materialID];
        switch (selectedCarID)
        {
            case 0:
                // Paint ownership keys join the car's letter with the paint index, e.g. sedan
                // paint 2 is "s2".
                if (PlayerPrefs.GetInt("s"+materialID)==1 || materialID==0){
                    start.interactable=true;
                    unlock.SetActive(false);
                    matEquipped=true;
                }else{
                    start.interactable=false;
                    unlock.SetActive(true);
                }
                break;
            case 1:
                if (PlayerPrefs.GetInt("t"+materialID)==1 || materialID==0){
                    start.interactable=true;
                    unlock.SetActive(false);
                    matEquipped=true;
                }else{
                    start.interactable=false;
                    unlock.SetActive(true);
                }
                break;
            case 2:
                if (PlayerPrefs.GetInt("p"+materialID)==1 || materialID==0){
                    start.interactable=true;
                    unlock.SetActive(false);
                    matEquipped=true;
                }else{
                    start.interactable=false;
                    unlock.SetActive(true);
                }
                break;
            default:
                break;
        }
        SetPriceText(selectedCarID,false);
        // An owned paint closes the paint lists and returns to the car list; a locked one keeps
        // the paint list open so Unlock buys the paint.
        if (matEquipped==true){
            sedanMat.SetActive(false);
            taxiMat.SetActive(false);
            policeMat.SetActive(false);
            content.SetActive(true);
        }
        matEquipped=false;
    }

    private void SetPriceText(int carID,bool mesh=true) {
        if (mesh==true){
            switch (carID)
            {
                // The sedan body gets no price because SelectCar never shows the unlock panel for
                // ID 0, so currentPrice keeps its last value.
                case 0:
                    break;
                case 1:
                    currentPrice=taxiPrice;
                    unlockText.text=currentPrice+" COIN";
                    break;
                case 2:
                    currentPrice=policePrice;
                    unlockText.text=currentPrice+" COIN";
                    break;
                default:
                    break;
            }
        }else{
            switch (carID)
            {
                case 0:
                    currentPrice=sedanColorPrice;
                    unlockText.text=currentPrice+" COIN";
                    break;
                case 1:
                    currentPrice=taxiColorPrice;
                    unlockText.text=currentPrice+" COIN";
                    break;
                case 2:
                    currentPrice=policeColorPrice;
                    unlockText.text=currentPrice+" COIN";
                    break;
                default:
                    break;
            }
        }
    }
    public void LaunchGame() {
        carEngineStart.Play();
        PlayerPrefs.SetInt("selectedCar",selectedCarID);
        PlayerPrefs.SetInt("selectedMat",selectedMaterialID);
        fader.FadeTo(PlayerPrefs.GetString("selectedLevel","Level01"));
    }

    public void Menu() {
        fader.FadeTo("LevelSelect");
    }

    private void RefreshGem() {
        gemCount=PlayerPrefs.GetInt("Gem",5);
        gem.text=gemCount.ToString();
    }

    public void ShowAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            // The button is hidden while the video plays and shown again in HandleResult for every
            // outcome.
            getCoinsButtonGO.SetActive(false);
            var options = new ShowOptions
            {
                resultCallback = HandleResult
            };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    void HandleResult(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Failed:
                    getCoinsButtonGO.SetActive(true);
                    break;
                case ShowResult.Skipped:
                    getCoinsButtonGO.SetActive(true);
                    break;
                case ShowResult.Finished:
                    // A finished video adds one gem, e.g. 4 becomes 5, then the label is refreshed
                    // from storage.
                    PlayerPrefs.SetInt("Gem",gemCount+1);
                    RefreshGem();
                    getCoinsButtonGO.SetActive(true);
                    break;
            }
        }

    public void Unlock() {
        // Example: with 30 gems and the taxi body previewed, currentPrice is 25, so 5 gems remain,
        // key "1" is set, and SelectCar(1) now opens the taxi paint list. With too few gems
        // nothing changes.
        if (gemCount>=currentPrice){
            PlayerPrefs.SetInt("Gem",gemCount-currentPrice);
            RefreshGem();
            unlock.SetActive(false);
            // An active car list means a body is being bought; otherwise a paint list is open and
            // the paint is bought.
            if (content.activeSelf==true){
                PlayerPrefs.SetInt(selectedCarID.ToString(),1);
                SelectCar(selectedCarID);
            }else{
                switch (selectedCarID)
                {
                    case 0:
                        PlayerPrefs.SetInt("s"+selectedMaterialID,1);
                        SelectMaterial(selectedMaterialID);
                        break;
                    case 1:
                        PlayerPrefs.SetInt("t"+selectedMaterialID,1);
                        SelectMaterial(selectedMaterialID);
                        break;
                    case 2:
                        PlayerPrefs.SetInt("p"+selectedMaterialID,1);
                        SelectMaterial(selectedMaterialID);
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
