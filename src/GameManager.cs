/*
 * Runs one level: it dresses the player car in the mesh and paint saved by the selection screen,
 * records progress on completion, and pauses or resumes the car for the game-over panel.
 */
using UnityEngine;
#pragma warning disable

public class GameManager : MonoBehaviour
{
    [SerializeField] private SceneFader sceneFader;
    [SerializeField] private GameObject gameOverUI;
    [SerializeField] private GameObject car;
    [SerializeField] private Mesh[] mesh;
    [SerializeField] private Material[] materials;

    [SerializeField] private AudioSource music, win;
    [SerializeField] private string nextLevel = "Level02";
    [SerializeField] private int levelToUnlock = 2;
    private void Start() {
        // Reads the same selectedCar and selectedMat keys CarSelect writes, so both scenes' arrays
        // must list cars and paints in the same order.
        car.GetComponent<MeshFilter>().sharedMesh=mesh[PlayerPrefs.GetInt("selectedCar",0)];
        car.GetComponent<MeshRenderer>().material=materials[PlayerPrefs.GetInt("selectedMat",0)];
    }
    public void LevelComplated() {
        music.Pause();
        win.Play();
        Debug.Log("LEVEL COMPLATED");
        // Raised to this scene's levelToUnlock, never lowered by replaying an earlier level.
        if (levelToUnlock>PlayerPrefs.GetInt("levelReached")){
            PlayerPrefs.SetInt("levelReached", levelToUnlock); 
        }
    }

    public void LoadNextLevel() {
        sceneFader.FadeTo(nextLevel);
    }
    public void EndGame() {
        // Making the parent Rigidbody kinematic stops physics from moving the car; Continue undoes
        // it.
        car.GetComponentInParent<Rigidbody>().isKinematic = true;
        gameOverUI.SetActive(true);
    }
    public void Continue() {
        gameOverUI.SetActive(false);
        car.GetComponentInParent<Rigidbody>().isKinematic = false;
    }
}
