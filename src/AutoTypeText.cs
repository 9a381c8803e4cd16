/*
 * Shows the GUIText's starting text one character at a time. Start saves the text, clears it and
 * starts the TypeText coroutine. TypeText appends each character; after a visible one it plays the
 * click sound and waits letterPause seconds, and after a space or tab it waits 0.
 */
using UnityEngine;
using System.Collections;
 
public class AutoTypeText : MonoBehaviour {
    public float letterPause = 0.2f;
    public AudioClip sound;
 
    private string word;
    private float time;
 
    public void Start() {
        time = letterPause;
        word = guiText.text;
        guiText.text = string.Empty;
        StartCoroutine (TypeText ());
    }
 
    public IEnumerator TypeText() {
        for (int i=0; i < word.ToCharArray().Length; i++) {
         	 guiText.text += word.ToCharArray()[i];
 		 	 char letter = word.ToCharArray()[i];
 		 	 
 		 	 if(letter.CompareTo('\t') == 0 || letter.CompareTo(' ') == 0){
 		 	 Debug.LogWarning("Space Prinitng");
 		 	 time=0;
 		 	 
 		 	 }
 		 	 else
 		 	 {
 		 	 time = letterPause;	 
 		 	 if(sound) audio.PlayOneShot(sound);
 		 	 
 		 	 }
             yield return new WaitForSeconds(time);
        }
    }
}
