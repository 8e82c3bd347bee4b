/*
 * Accepts a cupcake whose object name equals this object's name. It plays the received sound and a
 * random coin sound, and floats a +1 image from the cupcake's position. It also counts the cupcake
 * for this tray in GameManager and locks and fades the cupcake while sliding it to pos. Finally,
 * it asks the object tagged MiniGame to spawn a replacement.
 */
using UnityEngine;

public class MiniGamecontroller : MonoBehaviour
{
    private GameObject plusOneClone;

    public GameObject plusOneImage;
    public int indexForTray;
    public Vector3 pos;

    void OnTriggerEnter(Collider col)
    {
        // Name equality is the match rule, so a cupcake named 'cupcake3' counts only on an object
        // that is also named 'cupcake3'.
        if (col.name == transform.name)
        {
            NuttySoundManager.Instance.PlaySound(
                            ClipState.Food_Recieved);
            // Integer Random.Range excludes 3, giving three equally likely coin clips.
            int rand = Random.Range(0, 3);
            if (rand == 0)
            {
                NuttySoundManager.Instance.PlaySoundDelay(
                                ClipState.Coin, 1.5f);
            }
            else if (rand == 1)
            {
                NuttySoundManager.Instance.PlaySoundDelay(
                                ClipState.Coin_2, 1.5f);
            }
            else
            {
                NuttySoundManager.Instance.PlaySoundDelay(
                                ClipState.Coin_3, 1.5f);
            }
            plusOneClone = NGUITools.AddChild(plusOneImage.transform.parent.gameObject, plusOneImage);
            plusOneClone.GetComponent<TweenPosition>().from = col.transform.localPosition;
            plusOneClone.SetActive(true);
            plusOneClone.GetComponent<TweenPosition>().PlayForward();
            plusOneClone.GetComponent<TweenAlpha>().PlayForward();

            GameManager.Instance.cupcakesCollectCount[indexForTray] += 1;

            // Turning off dragging and ToolController keeps the cupcake from being picked up again
            // while it animates out.
            col.gameObject.GetComponent<ToolController>().enabled = false;
            col.gameObject.GetComponent<UIDragObject>().enabled = false;
            col.gameObject.GetComponent<TweenAlpha>().PlayForward();
            col.gameObject.GetComponent<TweenScale>().PlayForward();
            col.gameObject.GetComponent<MyDestroyObject>().enabled = true;
            TweenPosition tween = col.gameObject.AddComponent<TweenPosition>();
            setTweenPositionValues(tween, col.gameObject.transform.localPosition, pos, true, 0.3f);
            tween.PlayForward();
             GameObject.FindGameObjectWithTag("MiniGame").SendMessage("CreatRandomCupcake",col.gameObject,SendMessageOptions.DontRequireReceiver);
        }   
    }

    public void setTweenPositionValues(TweenPosition positionTween, Vector3 from, Vector3 to, bool ignoreTimeScale, float duration)
    {
        positionTween.from = from;
        positionTween.to = to;
        positionTween.ignoreTimeScale = ignoreTimeScale;
        positionTween.duration = duration;
        // Leaves the tween disabled until the caller starts it, as OnTriggerEnter does with
        // PlayForward.
        positionTween.enabled = false;
    }
}
