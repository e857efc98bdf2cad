/*
 * Shows one subtitle at a time on the TextMeshPro text of its own object, which is hidden at
 * start. Each show call first stops any pending hide coroutine, so an older timer cannot cut a
 * newer subtitle short. ShowSub keeps the text up until CloseSub is called, while ShowSubAndClose
 * hides it after a given time or after defaultSubTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class showThisSub : MonoBehaviour {
    TextMeshProUGUI tmpText;
    public float defaultSubTime = 5f;

    /// <summary>
    /// Handle of the running hide coroutine, kept so the next show call can stop it.
    /// </summary>
    IEnumerator inst;
    // Start is called before the first frame update
    void Start() {
        tmpText = gameObject.GetComponent<TextMeshProUGUI>();
        tmpText.enabled = false;
    }

    // Update is called once per frame
    void Update() {

    }

    public void ShowSub(string content) {
        if(inst != null) StopCoroutine(inst);
        tmpText.text = content;
        tmpText.enabled = true;
    }

    public void ShowSubAndClose(string content, float showTime) {
        if(inst != null) StopCoroutine(inst);
        tmpText.text = content;
        tmpText.enabled = true;
        // For example, a showTime of 1 hides the text one second later unless another show call
        // comes first.
        inst = closeSub(showTime);
        StartCoroutine(inst);
    }

    public void ShowSubAndClose(string content) {
        if(inst != null) StopCoroutine(inst);
        tmpText.text = content;
        tmpText.enabled = true;
        inst = closeSub();
        StartCoroutine(inst);
    }

    public void CloseSub() {
        tmpText.enabled = false;
    }

    IEnumerator closeSub() {
        yield return new WaitForSeconds(defaultSubTime);
        tmpText.enabled = false;
    }

    IEnumerator closeSub(float time) {
        yield return new WaitForSeconds(time);
        tmpText.enabled = false;
    }
}
