/*
 * Drives a reagent bottle whose nozzle is tested against bacteria every frame by a zero-length
 * raycast. A bacterium that matches the reagent's colour is burned, counted and destroyed; any
 * other collider, except those tagged "Mocu", gets an "isFun" animation. On Medium difficulty the
 * bottle is dragged, and the match is by tag against a name the reagent sets itself. On other
 * difficulties the match is by object name against BacteriumsManager's current bacteriumName. On
 * Easy a hit also starts Back, which returns the bottle and, at three hits of a colour, asks
 * ReagentsManager for a new tray.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using OBTAVEL;

public class Reagent : MonoBehaviour
{
    /// <summary>
    /// This field hides the inherited Object.name, so name here means the colour; Back uses
    /// gameObject.name for the object's name.
    /// </summary>
    public NameReagent name;
    public enum NameReagent
    {
        Green,
        Blue,
        Red
    }

    public ControllerDripEye dripEye;
    public Transform nozzle;
    public Transform point;
    float positionLerp;
    float rotationLerp;
    float backLerp;
    /// <summary>
    /// Shared by all reagents: one Back sets it for every instance, and each then moves to its own
    /// point.
    /// </summary>
    public static bool isBack;

    public GameObject tray; 
    

    
    RaycastHit2D hit;
    /// <summary>
    /// Blocks repeated scoring after an Easy hit until Back finishes; on Medium it stays true, so
    /// every contact counts.
    /// </summary>
    bool isOne;

    // Start is called before the first frame update
    void Start()
    {
        isBack = false;
        isOne = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(isBack)
        {
            // t reaches 1 after 0.2 s; lerping from the current position eases the motion out
            // until it lands on point.
            backLerp += Time.deltaTime / 0.2f;
            gameObject.transform.position = new Vector2(Mathf.Lerp(transform.position.x, point.position.x, backLerp),
                                                        Mathf.Lerp(transform.position.y, point.position.y, backLerp));
            gameObject.transform.rotation = Quaternion.Euler(0,0,0);        
        }
        // Runs every frame whatever the difficulty or drag state.
        Hit();
    }

    private void OnMouseDrag()
    {
        if (DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Medium)
        {
            isBack = false;
            backLerp = 0f;
            // Over 0.6 s the bottle moves up to 1 unit left and up of the cursor and tilts to
            // 130°; at 0.3 s that is (-0.5, +0.5) and 65°.
            positionLerp += Time.deltaTime / 0.6f;
            rotationLerp += Time.deltaTime / 0.6f;
            gameObject.transform.position = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x - Mathf.Lerp(0, 1, positionLerp),
                                                        Camera.main.ScreenToWorldPoint(Input.mousePosition).y + Mathf.Lerp(0, 1, positionLerp));

            gameObject.transform.rotation = Quaternion.Euler(0, 0, Mathf.Lerp(0, 130, rotationLerp));
        }
    }

    void Hit()
    {
        // Only the nozzle tip is tested, and "Mocu"-tagged colliders are ignored.
        hit = Physics2D.Raycast((Vector2)nozzle.position, Vector2.zero, 100);
        if (hit.collider != null && !hit.transform.tag.Equals("Mocu"))
        {
            if (name == NameReagent.Green)
            {
                if (DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Medium)
                    BacteriumsManager.instance.bacteriumName = "BacteriumGreen";
                // Medium compares the hit's tag with the name just set above; other difficulties
                // compare its object name with whatever bacteriumName already holds.
                if (((DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Medium)? hit.transform.tag : hit.transform.name) == BacteriumsManager.instance.bacteriumName)
                {
                    if (isOne)
                    {
                        AudioController.PlaySound("drop");
                        ReagentsManager.instance.counterGreen++;
                        ReagentsManager.instance.ParticlePlay(hit.transform, Color.green);                        
                        hit.transform.GetComponent<Animator>().SetBool("isBurn", true);
                        // Disabling the collider at once stops the nozzle hitting the bacterium
                        // again during the 1 s before Destroy, while the burn animation plays.
                        hit.transform.GetComponent<CircleCollider2D>().enabled = false;
                        Destroy(hit.transform.gameObject, 1);
                        dripEye.counterBacterium += 1;
                    // Only Easy sends the bottle back and locks scoring until Back re-arms isOne.
                    if (DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Easy)
                    {
                        StartCoroutine(Back());
                        isOne = false;
                    }
                    }
                }
                else
                {
                    // The Animator may be missing, so it is null-checked before setting "isFun";
                    // StopFun still receives whatever GetComponent returned.
                    Animator anim = hit.transform.GetComponent<Animator>();
                    if (anim!=null)
                        anim.SetBool("isFun",true);
                    StartCoroutine(dripEye.StopFun(hit.transform.GetComponent<Animator>()));
                }
                    
            }
            // Same flow as green, using the red counter and particle colour.
            if (name == NameReagent.Red)
            {
                
                if (DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Medium)
                    BacteriumsManager.instance.bacteriumName = "BacteriumRed";
                if (((DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Medium)? hit.transform.tag : hit.transform.name) == BacteriumsManager.instance.bacteriumName)
                {
                    if (isOne)
                    {
                        AudioController.PlaySound("drop");
                        ReagentsManager.instance.counterRed++;
                        ReagentsManager.instance.ParticlePlay(hit.transform, Color.red);                        
                        hit.transform.GetComponent<Animator>().SetBool("isBurn", true);
                        hit.transform.GetComponent<CircleCollider2D>().enabled = false;
                        Destroy(hit.transform.gameObject, 1);
                        dripEye.counterBacterium += 1;
                        if (DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Easy)
                        {
                            StartCoroutine(Back());
                            isOne = false;
                        }
                    }
                }
                else
                {
                    Animator anim = hit.transform.GetComponent<Animator>();
                    if (anim!=null)
                        anim.SetBool("isFun",true);
                    StartCoroutine(dripEye.StopFun(hit.transform.GetComponent<Animator>()));
                }
                    
            }
            // Same flow again, with the blue counter and a cyan particle.
            if (name == NameReagent.Blue)
            {
                
                if (DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Medium)
                    BacteriumsManager.instance.bacteriumName = "BacteriumBlue";
                if (((DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Medium)? hit.transform.tag : hit.transform.name) == BacteriumsManager.instance.bacteriumName)
                {
                    if (isOne)
                    {
                        AudioController.PlaySound("drop");
                        ReagentsManager.instance.counterBlue++;
                        ReagentsManager.instance.ParticlePlay(hit.transform, Color.cyan);                        
                        hit.transform.GetComponent<Animator>().SetBool("isBurn", true);
                        hit.transform.GetComponent<CircleCollider2D>().enabled = false;
                        Destroy(hit.transform.gameObject, 1);
                        dripEye.counterBacterium += 1;
                    if (DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Easy)
                    {
                        StartCoroutine(Back());
                        isOne = false;
                    }
                    }
                }
                else
                {
                    Animator anim = hit.transform.GetComponent<Animator>();
                    if (anim!=null)
                        anim.SetBool("isFun",true);
                    StartCoroutine(dripEye.StopFun(hit.transform.GetComponent<Animator>()));
                }
                    
            }
        }
        
    }

    /// <summary>
    /// After 1 s it counts the bacterium and turns the bottle upright while Update lerps it to
    /// point, then after another 1 s it re-arms scoring. All three counters are checked whichever
    /// reagent runs this. A counter at exactly 3 calls SetRandomTray once, and bumping it to 4
    /// stops a repeat; for example, the third green burn calls SetRandomTray(gameObject.name,
    /// gameObject.tag) and leaves counterGreen at 4.
    /// </summary>
    public IEnumerator Back()
    {
        yield return new WaitForSeconds(1);
        backLerp = 0f;
        ReagentsManager.instance.countBacteriums++;
        gameObject.transform.DORotate(new Vector3(0f,0f,0f),1);
        isBack = true;
        yield return new WaitForSeconds(1);
        isOne = true;
        ControllerDripEye.instance.isCanReagentMove = true;
        if (ReagentsManager.instance.counterGreen == 3)
        {
            ReagentsManager.instance.SetRandomTray(gameObject.name, gameObject.tag);
            ReagentsManager.instance.counterGreen++;
        }
        if (ReagentsManager.instance.counterRed == 3)
        {
            ReagentsManager.instance.SetRandomTray(gameObject.name, gameObject.tag);
            ReagentsManager.instance.counterRed++;
        }
        if (ReagentsManager.instance.counterBlue == 3)
        {
            ReagentsManager.instance.SetRandomTray(gameObject.name, gameObject.tag);
            ReagentsManager.instance.counterBlue++;
        }
    }
}
