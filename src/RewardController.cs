/*
 * Runs the reward-box screen. CreateBox draws distinct card codes from
 * PowerManager.GenerateRandom, turns each into a RewardItem with a type and an amount, and shows
 * the panel. Revealing a card (RewardItem.pay) spends one of chances, and GetChance buys more with
 * gems at a price that rises with usedChance. Update refreshes every label each frame from these
 * counters and totals.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RewardController : MonoBehaviour {

	public static RewardController instance;
	public GameObject content;
    public Text chanceCostText;
    public Text name;
    public Text keys;
    public Text Monday;
    public Text chanceText;
	/// <summary>
	/// Box ids also act as an offset in CalChanceCost, so bigger boxes charge more per extra
	/// chance.
	/// </summary>
	public const int NORM_BOX_9 = 1;
	public const int SMALL_BOX_3 = 0;
	public const int BIG_BOX_9 = 2;
    public const int GIANT_BOX_9 = 3;


	int type;
	public int chances;
    public int usedChance;
	void Awake()
	{
		instance = this;
	}
	public void Close()
	{
		content.SetActive(false);
	}

	int totalkeys;
	int totalMonday;
    public Transform itemsParent;
    public GameObject SampleItem;
    public Animator nogeo;
	/// <summary>
	/// c sets the starting chances; usedChance is not reset here, so its count carries over from
	/// box to box.
	/// </summary>
	public void CreateBox(int id, int c){
		type = id;
        chances = c;
        switch(id)
		{
		case SMALL_BOX_3: 
                // Small and normal boxes draw codes 0 to 35, where 0 is the ad card; big and giant
                // boxes draw 1 to 35 and so never hold an ad card.
                List<int> cs = PowerManager.GenerateRandom(4, 0, 36);

                generateCards(cs, 1, 4);
			name.text = "محموله کوچک";
			break;
		case NORM_BOX_9:
                cs = PowerManager.GenerateRandom(8, 0, 36);

                generateCards(cs, 1, 4);
			name.text = "محموله متوسط";
			break;
		case BIG_BOX_9:
                cs = PowerManager.GenerateRandom(9, 1, 36);

                generateCards(cs, 5, 10);
			name.text = "محموله بزرگ";
			break;
            case GIANT_BOX_9:
                cs = PowerManager.GenerateRandom(9, 1, 36);

                generateCards(cs, 10, 100);
                name.text = "محموله غول آسا";
                break;
		}
		content.SetActive(true);
	}

	public bool CheckNetConnection()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	public void GetChance()
    {
        // When gems fall short, this triggers nogeo's "Show" animation and changes nothing else.
        if(!PlayerAssets.CheckValue(PlayerAssets.GEM, CalChanceCost()))
        {
            if(nogeo!=null)
            nogeo.SetTrigger("Show");
            return;
        }
        PlayerAssets.Pay(PlayerAssets.GEM, CalChanceCost());
        chances ++;
        usedChance ++;
	}

	void generateCards(List<int> cards, int countMin, int countMax)
	{

		// Codes map as follows: 0 is the ad card; 1 to 10 and 21 to 30 become part types 1 to 10;
		// 12 is gems; 13 is keys; 11, 14 to 20 and 31 to 35 are money. Destroy is deferred to the
		// end of the frame, so removing children does not disturb the loop.
		totalMonday = 0;
		totalkeys = 0;
		foreach(Transform o in itemsParent)
		{
			Destroy(o.gameObject);
		}
		for (int i = 0; i < cards.Count; i++) {
			GameObject g =  Instantiate(SampleItem, itemsParent);
			RewardItem item = g.GetComponent<RewardItem>();
			switch(cards[i])
			{
			case 0:
				item.Init(RewardItem.ADS, countMax);
				break;
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
			case 10:
				// The integer Random.Range excludes its max, so a small box (1, 4) gives part
				// counts of 1 or 2.
				item.Init(cards[i], Random.Range(countMin,countMax-1));
				break;
			case 21:
			case 22:
			case 23:
			case 24:
			case 25:
			case 26:
			case 27:
			case 28:
			case 29:
			case 30:
				item.Init(cards[i] - 20, Random.Range(countMin,countMax-1));
				break;
			case 12: 
				item.Init(RewardItem.GEM,Random.Range(countMin,countMax)*2);
				break;
			case 11:
			case 14:
			case 15:
			case 16:
			case 17:
			case 18:
			case 19:
			case 20:
			case 31:
			case 32:
			case 33:
			case 34:
			case 35:
			case 36:
				// Money amounts are multiples of 15; in a small box, Random.Range(10, 120) × 15
				// gives 150 to 1785.
				item.Init(RewardItem.Monday,Random.Range(countMin*10,countMax*30)*15);
				// Only money and key cards feed the running totals shown in Update.
				totalMonday+= item.count;
				break;
			case 13: 
				item.Init(RewardItem.KEY,Random.Range(countMin,countMax/2));
				totalkeys+=item.count;
				break;
			}
		}
    }
	void SetChanceText()
	{
        chanceCostText.text = CalChanceCost() + "";
	}
	void Update ()
	{
		SetChanceText();
        keys.text = totalkeys+"";
        Monday.text = totalMonday+ "$";
        chanceText.text = chances + "";
    }
    int CalChanceCost()
    {
        // The price index is usedChance + type + 1. A small box's first purchase is index 1 (10
        // gems), a giant box's first is index 4 (100), and any index past 7 costs 1000.
        switch (usedChance + type + 1)
        {
            case 0: return 5;
            case 1: return 10;
            case 2: return 25;
            case 3: return 50;
            case 4: return 100;
            case 5: return 200;
            case 6: return 400;
            case 7: return 800;
            default: return 1000;
        }
    }
}
