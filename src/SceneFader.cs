using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
#pragma warning disable

/// <summary>
/// FadeTo fades the overlay image to black over fadeTime, and then loads the scene.
/// </summary>
public class SceneFader : MonoBehaviour
{
    [SerializeField] private Image img;
    [SerializeField] private float fadeTime = 1f;

    private string scene;
    private float t;

    private void Update() {
        if (scene==null){
            return;
        }
        t+=Time.deltaTime;
        img.color=new Color(0f, 0f, 0f, t<fadeTime ? t/fadeTime : 1f);
        if (t>=fadeTime){
            SceneManager.LoadScene(scene);
            scene=null;
        }
    }

    public void FadeTo(string scene) {
        this.scene=scene;
        t=0f;
    }
}
