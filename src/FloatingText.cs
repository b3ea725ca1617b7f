/*
 * Popup text that returns itself to SmartPool once the clip on its animator's base layer has
 * played through. The clip length is read again on each enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FloatingText : MonoBehaviour {
  

    public Animator animator;
    Text damageText;
    int rd;
    private void OnEnable()
    {
        AnimatorClipInfo[] clipInfo = animator.GetCurrentAnimatorClipInfo(0);
        // damageText is found here, so SetText needs the object to have been enabled first.
        damageText = animator.GetComponent<Text>();

        StartCoroutine(_desTroy(clipInfo[0].clip.length));
    }

    public void SetText(string text)
    {
        damageText.text = text;    
    }

    IEnumerator _desTroy(float time)
    {
        yield return new WaitForSeconds(time);
        SmartPool.Despawn(this.gameObject);
    }
}
