/*
 * Reveals a Text component's starting content one letter at a time, playing a clip while typing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveTextTyper : MonoBehaviour
{

	Text textComp;
	string whatText;
	public float letterSpeed = 0.05f;
	AudioSource source;
	public AudioClip clip;

	void Start()
	{

		textComp = GetComponent<Text>();
		if (GetComponent<AudioSource>() != null)
			source = GetComponent<AudioSource>();
		else
		{
			gameObject.AddComponent<AudioSource>();
			source = GetComponent<AudioSource>();
		}
		// The text is captured here and cleared in TypeText, so later edits to the text aren't
		// typed.
		whatText = textComp.text;
		StartCoroutine(TypeText());
	}

	IEnumerator TypeText()
	{
		textComp.text = string.Empty;
		foreach (char letter in whatText.ToCharArray())
		{
			// The clip restarts only after it finishes, so it doesn't stack; 20 letters at 0.05
			// seconds take one second.
			if (!source.isPlaying)
				source.PlayOneShot(clip);
			textComp.text += letter;
			yield return new WaitForSeconds(letterSpeed);
		}
	}
}
