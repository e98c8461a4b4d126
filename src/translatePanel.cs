/*
 * Slides this panel left with a DOTween move and plays an animation, then after a delay notifies
 * the items panel's controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class translatePanel : MonoBehaviour
{
    public GameObject itemsPanel;
    public Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        // A zero duration snaps the panel to its local origin at once.
        transform.DOLocalMove(new Vector2(0, 0), 0);
    }

    public void translateItemPanel(int amountToMoveX)
    {
        // Negated, so a positive amount moves left; 200 ends at x = -200.
        Vector2 end = new Vector2(-amountToMoveX, 0);
        transform.DOLocalMove(end, 3f);
        anim.Play("new");
        StartCoroutine(wait());
    }

    IEnumerator wait()
    {
        // Four seconds outlasts the three-second tween, so the notification follows the finished
        // slide.
        yield return new WaitForSeconds(4f);
        itemsPanel.GetComponent<controller>().itemPicked();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
