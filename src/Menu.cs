/*
 * Grows a menu item while the pointer is over it; a click either plays the click sound and loads
 * Scene_1 or quits, and the menu music starts on load.
 */
using UnityEngine;


public class Menu : MonoBehaviour
{
    public bool new_game;
    public AudioSource sfx;
    public AudioSource menu_sound;

    private void OnMouseEnter()
    {
        // Y stays 1, so only width and depth grow by 20%.
        transform.localScale = new Vector3(1.2f, 1, 1.2f);
    }

    private void Start()
    {

        menu_sound.Play();
        
    }


    private void OnMouseUp()
    {
        //if the new game button (bool is checked)
        if (new_game) {
            sfx.Play();

            menu_sound.Stop();
            Application.LoadLevel("Scene_1");
        }
        else
        {
            Application.Quit();
        }
       
    }

    private void OnMouseExit()
    {
        transform.localScale = Vector3.one;
    }
}
