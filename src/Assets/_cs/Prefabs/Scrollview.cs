/*
 * Holds rows as children of its own transform and scrolls them by moving that transform when a
 * single touch drags. Start records the resting position as the fixed viewport anchor and derives
 * scroll_bottom_ from height_, so Init has to run before Start to change the height used for
 * clamping. Reset clears the layout cursor, and AddItem then stacks each item below the previous
 * one while growing content_height_. Update reads content_height_ to limit vertical drags.
 */
using UnityEngine;

public class Scrollview : MonoBehaviour {

    public GameObject row_prefab_;

    /// <summary>
    /// Gaps added after each item. The vertical auto layout in AddItem uses vertical_row_space_.
    /// </summary>
    public float vertical_row_space_;
    public float horizontal_row_space_;

    /// <summary>
    /// Compared as exact strings: Update checks "horizontal" or "vertical", and AddItem lays out
    /// only for "vertical" together with layout_ "auto".
    /// </summary>
    public string orientation_ = "horizontal";
    public string layout_ = "auto";

    public float width_ = 480.0f;
    public float height_ = 320.0f;

    /// <summary>
    /// Seconds over which a release velocity decays to zero.
    /// </summary>
    const float inertiaDuration = 0.5f;

    private int selected = -1;

    private float scrollVelocity = 0.0f;
    private float timeTouchPhaseEnded;

    /// <summary>
    /// Viewport edges in world y, fixed at Start. scroll_top_ is also the lowest y the content may
    /// be dragged to.
    /// </summary>
    private float scroll_top_;
    private float scroll_bottom_;
    private float content_top_;
    private float content_bottom_;

    /// <summary>
    /// Resting position captured in Start. Unlike transform.position it stays put while scrolling,
    /// which is why the touch hit test uses it.
    /// </summary>
    private float start_x_;
    private float start_y_;
    /// <summary>
    /// Layout cursor: offset from the container's top for the next item, growing more negative as
    /// items are added.
    /// </summary>
    private float next_object_x_;
    private float next_object_y_;

    private float content_width_;
    private float content_height_;
    
	// Use this for initialization
	void Start () {
        start_y_ = transform.position.y;
        start_x_ = transform.position.x;

        scroll_top_ = transform.position.y;
        scroll_bottom_ = transform.position.y - height_;
	}

    /// <summary>
    /// Only stores the size. scroll_bottom_ is computed in Start, so a call made after Start leaves
    /// the vertical clamp unchanged.
    /// </summary>
    public void Init(float width, float height) {
        width_ = width;
        height_ = height;
    }

    /// <summary>
    /// Clears the layout cursor and content size before refilling. Children already added are
    /// neither removed nor moved.
    /// </summary>
    public void Reset() {
        next_object_x_ = 0.0f;
        next_object_y_ = 0.0f;

        content_width_ = 0.0f;
        content_height_ = 0.0f;
    }

    /// <summary>
    /// Each item's size comes from its own ObjectSizeCheat, but the alignment comes from
    /// row_prefab_'s ObjectSizeCheat, so all rows share one alignment.
    /// </summary>
    public void AddItem(GameObject item){
        item.transform.parent = transform;

        float item_width = item.GetComponent<ObjectSizeCheat>().width;
        float item_height = item.GetComponent<ObjectSizeCheat>().height;

        if (layout_ == "auto") {
            if (orientation_ == "vertical") {
                float next_object_real_pos_x = 0.0f;

                // Positions are item centres: left alignment puts the centre half an item in from
                // the left edge, right alignment half an item in from width_.
                if (row_prefab_.GetComponent<ObjectSizeCheat>().align == "center") {
                    next_object_real_pos_x = transform.position.x + (width_ / 2.0f);
                }
                else if (row_prefab_.GetComponent<ObjectSizeCheat>().align == "left") {
                    next_object_real_pos_x = transform.position.x + (item_width / 2.0f);
                }
                else if (row_prefab_.GetComponent<ObjectSizeCheat>().align == "right") {
                    next_object_real_pos_x = (transform.position.x + width_) - (item_width / 2.0f);
                }
                
                // Example: items 40 high with vertical_row_space_ 10 land at top-20, then top-70,
                // then top-120. z sits one unit nearer the camera than the container.
                item.transform.position = new Vector3(next_object_real_pos_x, transform.position.y - (item_height / 2.0f) + next_object_y_, item.transform.parent.transform.position.z - 1.0f);

                next_object_y_ -= item_height + vertical_row_space_;
                // content_height_ includes the spacing after the last item, so three such items
                // give 150.
                content_height_ += item_height + vertical_row_space_;
                content_bottom_ = scroll_top_ - content_height_;

                // content_width_ keeps the widest item seen so far.
                if (item_width > content_width_) {
                    content_width_ = item_width;
                }
            }
        }
    }

    private void ScrollX(float x) {
        //Convert Client Relative position to PixelBase Relative Position
        float pixel_relative = XConv(x);
        transform.position = new Vector3(pixel_relative, transform.position.y, transform.position.z);
    }

    private void ScrollTo(float x, float y) {
        //Convert Client Relative position to PixelBase Relative Position
        float pixel_relative_x = XConv(x);
        float pixel_relative_y = YConv(y);
        transform.position = new Vector3(pixel_relative_x, pixel_relative_y, transform.position.z);
    }

    /// <summary>
    /// Adds half the viewport width to a client x. YConv subtracts half the height because y grows
    /// upward.
    /// </summary>
    private float XConv(float x) {
        return x + width_ / 2.0f;
    }

    private float YConv(float y) {
        return y - height_ / 2.0f;
    }

    // Update is called once per frame
    void Update() {
        // Reset to zero every frame. The vertical drag branch seeds it with the current y before
        // adding the touch delta.
        float scroll_pos_y = 0.0f;

        if (Input.touchCount == 1) {
            Touch touch = Input.touches[0];

            // Hit test: the touch, divided by the camera scale to leave screen pixels, must fall
            // inside the viewport whose top-left is (start_x_, start_y_), extending width_ right
            // and height_ down.
            if (touch.position.x / Framework.Instance.graphics_manager().camera_scale() > start_x_) {
                if (touch.position.x / Framework.Instance.graphics_manager().camera_scale() < start_x_ + width_) {
                    if (touch.position.y / Framework.Instance.graphics_manager().camera_scale() < start_y_) {
                        if (touch.position.y / Framework.Instance.graphics_manager().camera_scale() > start_y_ - height_) {
                            // Only movement frames scroll; touches in other phases inside the
                            // viewport change nothing here.
                            if (touch.phase == TouchPhase.Moved) {
                                selected = -1;

                                if (orientation_ == "horizontal") {
                                    float offset_touch_position_left = transform.position.x + touch.deltaPosition.x;
                                    float offset_touch_position_right = transform.position.x + width_ + touch.deltaPosition.x;
                                    float new_object_position = transform.position.x;

                                    // Horizontal drags apply only while the strip, shifted by the
                                    // delta, still spans 0 to 480. Example: x -100, width_ 800 and
                                    // delta +30 give edges -70 and 730, so the strip moves to -70.
                                    // A delta of +120 would put the left edge at 20, so it is
                                    // ignored.
                                    if (offset_touch_position_left < 0 && offset_touch_position_right > 480.0f) {
                                        new_object_position = new_object_position + touch.deltaPosition.x;

                                        transform.position = new Vector3(new_object_position, transform.position.y, transform.position.z);
                                    }
                                }
                                else if (orientation_ == "vertical") {
                                    content_top_ = transform.position.y;
                                    content_bottom_ = transform.position.y - (content_height_);

                                    Debug.Log("top: " + content_top_ + " bottom: " + content_bottom_ + " scroll_top: " + scroll_top_ + " scroll_bottom: " + scroll_bottom_);

                                    scroll_pos_y = transform.position.y;

                                    // The delta is added only while the content covers the whole
                                    // viewport at both top and bottom.
                                    if (content_bottom_ <= scroll_bottom_ && content_top_ >= scroll_top_) {
                                        scroll_pos_y += touch.deltaPosition.y;
                                    }

                                    // Clamp y between scroll_top_ and scroll_bottom_ +
                                    // content_height_. Example: scroll_top_ 300, height_ 200 and
                                    // content 500 keep y within 300 to 600; at 600 the content's
                                    // bottom sits exactly on scroll_bottom_ 100.
                                    if (scroll_pos_y < scroll_top_) {
                                        scroll_pos_y = scroll_top_;
                                    }

                                    if (scroll_pos_y > (scroll_bottom_ + content_height_)) {
                                        scroll_pos_y = (scroll_bottom_ + content_height_);
                                    }

                                    transform.position = new Vector3(transform.position.x, scroll_pos_y, transform.position.z);
                                }
                            }
                        }
                    }
                }
            }

        }

        else {
            selected = -1;   // Single touch is finishing.

            if (scrollVelocity != 0.0f) {
                // slow down over time
                float t = (Time.time - timeTouchPhaseEnded) / inertiaDuration;
                float frameVelocity = Mathf.Lerp(scrollVelocity, 0, t);

                if (orientation_ == "vertical") {
                    scroll_pos_y += frameVelocity * Time.deltaTime;
                }

                if (t >= inertiaDuration) {
                    scrollVelocity = 0.0f;
                }
            }
        }
    }
}
