/*
 * Ends the run through GameManager when this object enters any trigger whose name lacks
 * ParkingSpot.
 */
using UnityEngine;
#pragma warning disable
public class Collision : MonoBehaviour
{
    [SerializeField] private GameManager gameManager;
    
    private void OnTriggerEnter(Collider other) {
        if (!other.name.Contains("ParkingSpot")){
            gameManager.EndGame();
            Debug.Log("ÜTKÖZÉS");
        }
    }
}
