/*
 * Turns the first touch into static swipe events. Began records the start point. During Moved,
 * once timer passes offsetTime, the offset from the start picks its dominant axis. If that axis
 * exceeds SlidingDistance, Right, Left, Up or Down fires. currentVector stops the same direction
 * from firing again within one touch, but a reversal fires the opposite event. Ended resets the
 * direction and raises Click only if the touch never moved. Canceled resets without a click.
 * Listeners in other classes subscribe to these shared events.
 */
using UnityEngine;

public class Slide : MonoBehaviour
{
    private Vector2 touchFirst = Vector2.zero, touchSecond = Vector2.zero;
    float offsetTime = 0.1f, SlidingDistance =20;
    private SlideVector currentVector;
    float timer;
    /// <summary>
    /// Static events, shared across all instances and raised only when someone is subscribed.
    /// </summary>
    public static event Sliding Up, Down, Left, Right;
    public Vector2 startPos;
    public Vector2 direction;
    public delegate void Sliding();
    bool drag;
    public bool directionChosen;
    float x, y;

    /// <summary>
    /// drag is set by any Moved phase, so a touch that moved at all yields no Click.
    /// </summary>
    void Stop()
    {
        if (!drag && Click != null)
            Click();
    }
    void Update()
    {
        if (Input.touchCount > 0)
        {
            // Only the first touch is read; other fingers are ignored.
            Touch touch = Input.GetTouch(0);
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    startPos = touch.position;
                    directionChosen = false;
                    break;
                case TouchPhase.Moved:
                    drag = true;
                    timer += Time.deltaTime;
                    if (timer > offsetTime)
                    {
                        // Measured from the touch start, not the last frame. From (100,100) to
                        // (100,160), y = 60 beats |x| = 0 and exceeds 20, so Up fires.
                        direction = touch.position - startPos;
                        x = direction.x;
                        y = direction.y;
                        if (Mathf.Abs(x) > SlidingDistance || Mathf.Abs(y) > SlidingDistance)
                        {
                            drag = true;
                        }
                        if (!drag) return;
                            {
                                //滑动的轴，
                                //当X轴大于Y轴，左右
                                if (Mathf.Abs(x) > Mathf.Abs(y) && x > SlidingDistance)
                                {
                                    // break leaves the switch, skipping the timer reset, so a held
                                    // swipe raises its event once.
                                    if (currentVector == SlideVector.right) break;
                                    if (Slide.Right != null)
                                    {
                                        Slide.Right();
                                    }
                                    currentVector = SlideVector.right;
                                }

                                else if (Mathf.Abs(x) > Mathf.Abs(y) && x < -SlidingDistance)
                                {
                                    if (currentVector == SlideVector.left) break;
                                    if (Slide.Left != null)
                                    {
                                        Slide.Left();
                                    }
                                    currentVector = SlideVector.left;
                                }
                                else if (Mathf.Abs(x) < Mathf.Abs(y) && y < -SlidingDistance)
                                {
                                    if (currentVector == SlideVector.down) break;
                                    if (Slide.Down != null)
                                    {
                                        Slide.Down();
                                    }
                                    currentVector = SlideVector.down;
                                }
                                else if (Mathf.Abs(x) < Mathf.Abs(y) && y > SlidingDistance)
                                {
                                    if (currentVector == SlideVector.up) break;
                                    if (Slide.Up != null)
                                    {
                                        Slide.Up();
                                    }
                                    currentVector = SlideVector.up;
                                }
                                // Reached only after a new direction fires or none qualifies; the
                                // next check then waits another offsetTime.
                                timer = 0;
                            }
                    }
                    break;
                case TouchPhase.Ended:
                    // Clearing the direction lets the next touch fire the same swipe again.
                    currentVector = SlideVector.nullVector;
                    Stop();
                    drag = false;
                        break;
                case TouchPhase.Canceled:
                    // A touch the system cancels is no click, but ends the swipe as Ended does.
                    currentVector = SlideVector.nullVector;
                    drag = false;
                    break;
            }
        }
    }
    public static event Sliding Click;

    /// <summary>
    /// nullVector means no swipe has fired in the current touch.
    /// </summary>
    enum SlideVector
    {
        nullVector,
        up,
        down,
        left,
        right
    }
}
