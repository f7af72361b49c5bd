/*
 * Times the attempt and decides when the car is parked: the spot's own trigger must contain the
 * car while none of the four edge triggers, reported by ChildTrigger through OnChildTriggerEnter,
 * touch it. Completion runs once, guarded by megvolt, and then stops the clock and freezes the
 * car.
 */
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable

public class ParkingSpot : MonoBehaviour
{
    [SerializeField] private GameManager gameManager;
    [SerializeField] private GameObject levelComplatedUI;
    [SerializeField] private Text timeUI;
    [SerializeField] private Rigidbody player;
    
    private bool back=false;
    private bool front=false;
    private bool left=false;
    private bool right=false;
    private bool freezetime=false;
    private bool megvolt=false;
    private float secondsCount;
    private int minuteCount;

    private string min;
    private string sec;
    // Update is called once per frame
    void Update()
    {
        if (freezetime==false){
            UpdateTimerUI();
        }
    }

    public void UpdateTimerUI(){
            secondsCount+=Time.deltaTime;
            min=minuteCount.ToString();
            // Example: minuteCount 3 and secondsCount 7.4 give "03:07"; the text is built before
            // the rollover below, so a minute change shows on the next frame.
            sec=((int)secondsCount).ToString();
            if (minuteCount>=0 && minuteCount<=9){
                min="0"+minuteCount;
            }
            if ((int)secondsCount>=0 && (int)secondsCount<=9){
                sec = "0"+(int)secondsCount;
            }
            timeUI.text=min+":"+sec;
            if (secondsCount>=60f){
                minuteCount++;
                secondsCount=0;
            }else if (minuteCount>=60){
                minuteCount=0;
            }
    }
    void OnTriggerStay(Collider other)
    {
        // Edge flags are set every physics step the car stays in a child trigger and cleared on
        // exit, so a car over any edge blocks completion.
        if(other.gameObject.name=="PlayerCar" && back==false && front==false && left==false && right==false && megvolt==false){
            
            levelComplatedUI.SetActive(true);
            gameManager.LevelComplated();
            freezetime=true;
            player.isKinematic=true;
            Debug.Log("Bennevan");
            megvolt=true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name=="PlayerCar"){
            Debug.Log("Nincs benne");
        }
    }

    public void OnChildTriggerEnter(int szam, bool bennevan) {
        switch (szam)
        {
            case 0:
                back=bennevan;
                break;
            case 1:
                front=bennevan;
                break;
            case 2:
                left=bennevan;
                break;
            case 3:
                right=bennevan;
                break;
        }
    }
}
