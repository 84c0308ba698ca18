/*
 * Picks a random glass for the lens-choice scene and shows the patient matching the stored patient
 * type. Range's exclusive upper bound leaves the last glass out unless the "CyberLens" PlayerPrefs
 * key exists. A purchase of the cyber-lens product sets that key but does not change the current
 * pick; SetCyberLens forces the last glass.
 */
using DG.Tweening;
using OBTAVEL;
using UnityEngine;
using UnityEngine.UI;
using OBTAVEL.IAP;

public class GlassController : MonoBehaviour {

    public static GlassController instance;
    public GameObject panelGlass;
    public GameObject[] patients;
    public GameObject[] glass;
    public int randomGlass;
    public string nameGlass;

    private void Awake()
    {
        // Subscribes to a static event; the matching unsubscribe in OnDestroy keeps the destroyed
        // controller from being called after the scene unloads.
        BillingManager.OnPurchaseSucceded += BuyCyberLens;

        if (PlayerPrefs.HasKey("CyberLens"))
        {
            randomGlass = UnityEngine.Random.Range(0, glass.Length);
            nameGlass = glass[randomGlass].name;
        } else {
            randomGlass = UnityEngine.Random.Range(0, glass.Length - 1);
            nameGlass = glass[randomGlass].name;
        }
        
        instance = this;
    }

    private void OnDestroy()
    {
        BillingManager.OnPurchaseSucceded -= BuyCyberLens;
    }

    void BuyCyberLens(ProductProperties prop)
    {
        if (prop == Products.SKU_CYBER_LENS)
        {
            PlayerPrefs.SetInt("CyberLens", 1);
        }
    }

    // Use this for initialization
    void Start () {
        PatientActive();
        panelGlass.transform.position = new Vector2(AnchorManager.instance.OrthographicBounds(Camera.main).min.x + 2, panelGlass.transform.position.y);
    }
	
    private void PatientActive()
    {
        // Patient objects are matched by name, the patient type's name plus "Lense"; every match
        // is activated.
        string namePatient = BufferManager.GetVar<PatientType>(BufferManagerVars.PatientType).ToString();

        for (int i = 0; i < patients.Length; i++)
        {
            if (patients[i].name == (namePatient+"Lense"))
            {
                patients[i].SetActive(true);
            }
        }
    }

    public void SetCyberLens()
    {
        nameGlass = glass[glass.Length-1].name;
    }
}
