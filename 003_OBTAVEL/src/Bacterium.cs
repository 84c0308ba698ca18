/*
 * Pushes a bacterium around with random forces through its Rigidbody2D until a tap on the easy
 * level stops it, and this class never sets isMove back. If reagent moves are allowed and the
 * bacterium's tag matches ReagentsManager's active reagent tag, the tap also records its name in
 * BacteriumsManager and blocks further reagent moves. From then on the bacterium passes its
 * transform to ReagentsManager.Pos every frame.
 */
using UnityEngine;
using DG.Tweening;

public class Bacterium : MonoBehaviour
{
    private Rigidbody2D rb;
    public float speed;
    public bool isMove = true;
    public bool isHitActive;

    void Start()
    {
        isHitActive = false;
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        // Integer Random.Range gives -100 to 99 on each axis, so every frame adds a fresh force of
        // up to about 100 * speed in a random direction.
        if (isMove == true)
            rb.AddForce(new Vector2(Random.Range(-100, 100), Random.Range(-100, 100)) * speed);
        else
            rb.velocity = Vector2.zero;  

        if(isHitActive == true)
        {
            ReagentsManager.instance.Pos(gameObject.transform);
        }
    }

    private void OnMouseDown()
    {
        if(DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Easy)
        {
            if (ControllerDripEye.instance.isCanReagentMove)
            {
                // The three cases differ only in the tag they compare; a tap whose tag doesn't
                // match the active reagent changes nothing except stopping the bacterium.
                switch (gameObject.transform.tag)
                {
                    case "BacteriumRed":
                        if (ReagentsManager.instance.activeReagentTag == "BacteriumRed")
                        {
                            ReagentsManager.instance.Pos(gameObject.transform);
                            BacteriumsManager.instance.bacteriumName = gameObject.name;
                            isHitActive = true;
                            // Cleared so that taps on other bacteria are ignored until something
                            // outside this class sets it again.
                            ControllerDripEye.instance.isCanReagentMove = false;
                            Reagent.isBack = false;
                        }
                        break;
                    case "BacteriumGreen":
                        if (ReagentsManager.instance.activeReagentTag == "BacteriumGreen")
                        {
                            ReagentsManager.instance.Pos(gameObject.transform);
                            BacteriumsManager.instance.bacteriumName = gameObject.name;
                            isHitActive = true;
                            ControllerDripEye.instance.isCanReagentMove = false;
                            Reagent.isBack = false;
                        }
                        break;
                    case "BacteriumBlue":
                        if (ReagentsManager.instance.activeReagentTag == "BacteriumBlue")
                        {
                            ReagentsManager.instance.Pos(gameObject.transform);
                            BacteriumsManager.instance.bacteriumName = gameObject.name;
                            isHitActive = true;
                            ControllerDripEye.instance.isCanReagentMove = false;
                            Reagent.isBack = false;
                        }
                        break;
                }
            }

            // Runs on every easy-level tap, whether matched or not, and even when reagent moves
            // are blocked.
            isMove = false;
        }
    }
}
