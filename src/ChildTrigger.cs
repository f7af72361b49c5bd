/*
 * Tells the ParkingSpot on the parent object whether the player car touches one edge of the spot;
 * the parent must carry that component.
 */
using UnityEngine;
#pragma warning disable

public class ChildTrigger : MonoBehaviour
{
    private ParkingSpot parent;
    private int szam;
    
    private void Start() {
        parent=transform.parent.GetComponent<ParkingSpot>();
        // The side comes from the object's name; a name with none of the four words keeps szam at
        // 0, the back slot.
        if(gameObject.name.Contains("Back")){
            szam=0;
        }else if(gameObject.name.Contains("Front")){
            szam=1;
        }else if (gameObject.name.Contains("Left")){
            szam=2;
        }else if (gameObject.name.Contains("Right")){
            szam=3;
        }
    }
    private void OnTriggerStay(Collider other) {
        
        if (other.gameObject.name=="PlayerCar"){
            parent.OnChildTriggerEnter(szam, true);
        }
    }

    private void OnTriggerExit(Collider other) {
        if (other.gameObject.name=="PlayerCar"){
            parent.OnChildTriggerEnter(szam, false);
        }
    }
}
