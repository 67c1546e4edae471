/*
 * A single card in the reward box. Init sets its type, amount and sprite. pay reveals the card
 * once, spends a chance from RewardController and credits the matching PlayerAssets key. The
 * ad-card path uses ME to request an ad and PayGift to play a one-time random bonus. Type values
 * index images, and values 1 to 10 match the part codes that RewardController produces.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class RewardItem : MonoBehaviour {

	/// <summary>
	/// Values 11 to 13 are money, gem and key; images also needs index 14 for the extra-chance art
	/// that PayGift uses.
	/// </summary>
	public const int ADS = 0;
	public const int NOS = 1;
	public const int TURBO = 2;
	public const int EXAUST= 3;
	public const int BRAKE = 4;
	public const int ENGINE = 5;
	public const int GEAR = 6;
	public const int STEER = 7;
	public const int TIRE = 8;
	public const int WEIGHT= 9;
	public const int FUEL = 10;
	public const int KEY = 13;
	public const int Monday = 11;
	public const int GEM = 12;
	public int count;
	public int type;

	public Sprite[] images;
	public Text MondayText;
	public Text countText;

	public GameObject card;
	public Animator halo;
	/// <summary>
	/// Static, so code outside this card can reach the most recently initialised ad card.
	/// </summary>
	public static RewardItem adsInstance;

	public void Init(int type, int count)
	{
		this.type = type;
		this.count = count;
		GetComponent<Image>().sprite =images[type];
		MondayText.text = count + "";
        countText.text = count + "x";
		if(type == ADS)
			adsInstance = this;
	}
	public void ME()
	{
		// Only the ad card reacts; it requests an ad through TapsellManager using the zone string
		// as written.
		if(type == ADS)
		{
            TapsellManager.instance.requestAd("YOUR_TAPSELL_ZONE_ID", true, true);
			Debug.Log("show ads");
		}
	}
	bool opend;

    bool adViewd;
    public void PayGift()
	{
        // adViewd makes the bonus pay out at most once per card.
        if (adViewd)
            return;
        adViewd = true;
        StartCoroutine(PayGift_ie());
    }
    IEnumerator PayGift_ie()
    {
        halo.SetTrigger("show");
        yield return new WaitForSeconds(0.7f);
        // rnd is 0 to 10: 0 to 2 gives one chance (3 in 11), 3 to 4 two chances, 5 to 7 one to
        // four gems, 8 to 9 money from 100 to 999, and 10 one key.
        int rnd = Random.Range(0, 11);
        switch (rnd)
        {
            case 0:
            case 1:
            case 2:
                {
                    GetComponent<Image>().sprite = images[14];
                    MondayText.text = "یک فرصت انتخاب";
                    MondayText.gameObject.SetActive(true);
                    RewardController.instance.chances++;
                    break;
                }
            case 3:
            case 4:
                {
                    GetComponent<Image>().sprite = images[14];
                    MondayText.text = "دو فرصت انتخاب";
                    MondayText.gameObject.SetActive(true);
                    RewardController.instance.chances += 2;
                    break;
                }
            case 5:
            case 6:
            case 7:
                {
                    int v = Random.Range(1, 5);
                    PlayerAssets.Add(PlayerAssets.GEM, v);
                    GetComponent<Image>().sprite = images[GEM];
                    MondayText.text = v + "";
                    MondayText.gameObject.SetActive(true);
                    break;
                }
            case 8:
            case 9:
                {
                    int v = Random.Range(100, 1000);
                    PlayerAssets.Add(PlayerAssets.Monday, v);
                    GetComponent<Image>().sprite = images[Monday];
                    MondayText.text = v + "";
                    MondayText.gameObject.SetActive(true);
                    break;
                }
            case 10:
            case 11:
                {
                    PlayerAssets.Add(PlayerAssets.KEY, 1);
                    GetComponent<Image>().sprite = images[KEY];
                    break;
                }
        }
        GetComponent<AudioSource>().Play();
    }

    public void pay()
	{
		// Requires at least one chance and an unopened card; the opened flag makes a second tap a
		// no-op.
		if(RewardController.instance.chances <= 0)
			return;
		if(opend)
			return;
		opend = true;
		StartCoroutine(pay_ie());
		// The credit happens at once, while the card flip runs 0.7 seconds later in pay_ie.
		RewardController.instance.chances--;
		switch(type)
		{
		case ADS:
			// The ad card gives back the chance it just took, so opening it costs nothing.
			RewardController.instance.chances++;
			break;
		case NOS:
			PlayerAssets.Add(PlayerAssets.NOS, count);
			break;
		case TURBO:
			PlayerAssets.Add(PlayerAssets.Turbo, count);
			break;
		case EXAUST:
			PlayerAssets.Add(PlayerAssets.Exhaust, count);
			break;
		case BRAKE:
			PlayerAssets.Add(PlayerAssets.Brake, count);
			break;
		case ENGINE:
			PlayerAssets.Add(PlayerAssets.Engine, count);
			break;
		case GEAR:
			PlayerAssets.Add(PlayerAssets.Gear, count);
			break;
		case STEER:
			PlayerAssets.Add(PlayerAssets.Steering, count);
			break;
		case TIRE:
			PlayerAssets.Add(PlayerAssets.Tire, count);
			break;
		case WEIGHT:
			PlayerAssets.Add(PlayerAssets.Weight, count);
			break;
		case FUEL:
            PlayerAssets.Add(PlayerAssets.Fuel, count);
			break;
		case GEM:
			PlayerAssets.Add(PlayerAssets.GEM, count);
			break;
		case Monday:
			PlayerAssets.Add(PlayerAssets.Monday, count);
			break;
		case KEY:
			PlayerAssets.Add(PlayerAssets.KEY, count);
			break;
		}
	}
	IEnumerator pay_ie(){
		halo.SetTrigger("show");
		yield return new WaitForSeconds(0.7f);
		card.SetActive(false);
		// After the halo, the card back is hidden; parts and keys show the count label, gems and
		// money show the number label, and the ad card shows neither.
		countText.gameObject.SetActive((type!=GEM && type!=Monday && type != ADS));
		MondayText.gameObject.SetActive((type==GEM||type==Monday));
		GetComponent<AudioSource>().Play();
	}
}
