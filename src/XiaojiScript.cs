/*
 * Handles jumps for a single body on its own. Update latches a K press, and the next FixedUpdate
 * adds an upward jumpForce only if a linecast to groundCheck hits the Character layer. The latch
 * is cleared every step, so a press made while airborne is lost.
 */
using UnityEngine;

public class XiaojiScript : MonoBehaviour {
    public Transform groundCheck;
    private bool isGrounded;
    private bool isJumpPressed;     // 按键在Update里记下，留给下一次FixedUpdate
    private Rigidbody2D rb2d;
    public float jumpForce = 300;

    // Use this for initialization
    void Start() {
        rb2d = GetComponent<Rigidbody2D>();
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.K)) {
            isJumpPressed = true;
        }
    }

    void FixedUpdate() {
        // 每帧都使用Linecast方法检测游戏对象是否已经落到地面上
        isGrounded = Physics2D.Linecast(transform.position, groundCheck.transform.position, 1 << LayerMask.NameToLayer("Character"));
        if (isGrounded && isJumpPressed) {
            rb2d.AddForce(new Vector2(0f, jumpForce));
        }
        isJumpPressed = false;
    }

}
