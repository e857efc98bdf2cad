/*
 * Typewriter effect for a TextMeshPro label on the same object. The text starts hidden. A
 * StartTyping overload enables it and runs a coroutine that raises maxVisibleCharacters one step
 * at a time until all text shows, or until breakTyping reveals everything at once. isRevealing
 * tells callers when the reveal is over. A TextMeshPro text-changed event refreshes the character
 * count and plays a pitch-varied typing sound.
 */
using System.Collections;
using UnityEngine;
using TMPro;
using UnityEngine.Events;


public class dialogueType : MonoBehaviour
{

	private TMP_Text m_TextComponent;

	GameObject gm;
	private bool hasTextChanged;

	private bool textDispBool;
	public bool breakTyping;
	public bool isRevealing;

	public AudioSource dialogueSFX;

	void Awake()
	{
		m_TextComponent = gameObject.GetComponent<TMP_Text>();
		m_TextComponent.enabled = false;
	}
	void Start()
	{
		gm = GameObject.FindGameObjectWithTag("GM");
	}

	public float typingSpeed = 0.001f;

	public void StartTyping(string text)
	{
		m_TextComponent.text = text;
		m_TextComponent.maxVisibleCharacters = 0;

		if (m_TextComponent != null)
			m_TextComponent.enabled = true;
		isRevealing = true;

		StartCoroutine(RevealCharacters(m_TextComponent, typingSpeed));
	}
	public void StartTyping(string text, float speed)
	{
		m_TextComponent.text = text;
		m_TextComponent.maxVisibleCharacters = 0;

		if (m_TextComponent != null)
			m_TextComponent.enabled = true;
		isRevealing = true;

		StartCoroutine(RevealCharacters(m_TextComponent, speed));
	}

	/// <summary>
	/// Reuses the text already on the component and, unlike the string overloads, does not set
	/// isRevealing.
	/// </summary>
	public void StartTyping(float speed)
	{
		m_TextComponent.maxVisibleCharacters = 0;

		if (m_TextComponent != null)
			m_TextComponent.enabled = true;

		StartCoroutine(RevealCharacters(m_TextComponent, speed));
	}
	public void StartTyping()
	{

		if (m_TextComponent != null)
			m_TextComponent.enabled = true;
		if (m_TextComponent != null)
			StartCoroutine(RevealCharacters(m_TextComponent, typingSpeed));
	}


	void OnEnable()
	{
		// Subscribe to event fired when text object has been regenerated.
		TMPro_EventManager.TEXT_CHANGED_EVENT.Add(ON_TEXT_CHANGED);

		// Found by tag each time this component is enabled, so a DialogueSFX-tagged object with an
		// AudioSource must exist then.
		dialogueSFX = GameObject.FindGameObjectWithTag("DialogueSFX").GetComponent<AudioSource>();
	}

	void OnDisable()
	{
		// UnSubscribe to event fired when text object has been regenerated.
		TMPro_EventManager.TEXT_CHANGED_EVENT.Remove(ON_TEXT_CHANGED);
	}

	void ON_TEXT_CHANGED(Object obj)
	{
		hasTextChanged = true;
	}


	/// <summary>
	/// Reveal character one at a time.
	/// </summary>
	/// <param name="textComponent">Text Component.</param>
	/// <param name="speed">Typing Speed.</param>
	/// <returns></returns>
	IEnumerator RevealCharacters(TMP_Text textComponent, float speed)
	{
		textComponent.ForceMeshUpdate();

		TMP_TextInfo textInfo = textComponent.textInfo;

		// Read once after ForceMeshUpdate and refreshed only when the text-changed flag is set.
		int totalVisibleCharacters = textInfo.characterCount;
		int visibleCount = 0;
		while (true)
		{
			// Check if the text has been updated.


			if (hasTextChanged)
			{
				totalVisibleCharacters = textInfo.characterCount;

				if(dialogueSFX)
                {
					dialogueSFX.pitch = Random.Range(.5f, 1f);
					dialogueSFX.Play();
                }

				hasTextChanged = false;
			}

			if (visibleCount > totalVisibleCharacters)
			{


				textDispBool = true;

			}

			textComponent.maxVisibleCharacters = visibleCount;

			// Each step waits speed seconds and, except the last, one more frame, so at the
			// default 0.001 the pace is set by frame rate.
			yield return new WaitForSeconds(speed);

			visibleCount += 1;

			if (visibleCount > totalVisibleCharacters)
			{
				isRevealing = false;

				break;
			}
			else if (visibleCount <= totalVisibleCharacters && breakTyping)
			{
				breakTyping = false;
				isRevealing = false;

				textComponent.maxVisibleCharacters = totalVisibleCharacters;
				break;
			}
			else
				yield return null;
		}

	}

}
