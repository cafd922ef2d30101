/*
 * Chooses which block prefab to spawn. The choice is either a bonus enabled in PlayerPrefs or a
 * random simple block loaded from Resources. GetRandomBonus rebuilds the static list of available
 * bonuses on every call. It also counts its calls in a static counter, and that counter sets how
 * often a bonus is returned.
 */
using System.Collections.Generic;
using UnityEngine;

public class DefineAvailableBonuses : MonoBehaviour {

    /// <summary>
    /// Rebuilt from scratch by DefineAvailBonuses, so it reflects PlayerPrefs as they stood at the
    /// last call.
    /// </summary>
    public static List<GameObject> list_availBonuses = new List<GameObject>();

    //chtoby srabatyvalo ne v 2 hoda s rynda
    public static int callCounter;

    void Start () {
		
	}
	
	void Update () {
		
	}
    public static void DefineAvailBonuses()
    {
        list_availBonuses.Clear();
        foreach(string bonus_name in StaticParams.list_BonusesNames)
        {
            // A bonus is available when its PlayerPrefs int is non-zero; missing keys read as 0,
            // so bonuses that were never set are skipped.
            if (PlayerPrefs.GetInt(bonus_name) != 0)
            {
                list_availBonuses.Add(Resources.Load("Bonuses/"+ bonus_name) as GameObject);
            }
        }
    }
    public static GameObject GetRandomBonus()
    {
        //opredelyaem dostupnye bonusnye bloki. 
        DefineAvailBonuses();

        //schityvaetsja kol-vo vyzovov dannogo klassa. Na 1-yj vyzov i kazhdyj n-yj (zavisit ot kol-va bonusov) vybiraetsja random iz dostupnyh bonusov (esli takovye est') 
        callCounter++;

        

        // With no bonus available, each call loads a random entry of
        // StaticParams.list_SimplePlocks.
        if (list_availBonuses.Count == 0)
        {
            // esli bonusov net, vozvrashhaem sluchajnyj prostoj blok
            return (Resources.Load(StaticParams.list_SimplePlocks[Random.Range(0, StaticParams.list_SimplePlocks.Length)]) as GameObject);
        }

        // More available bonuses make bonus picks more frequent. With one bonus, calls 1, 4, 8, 12
        // and so on return a bonus; with two, calls 1, 3, 6, 9; with three, call 1 and every even
        // call; with four or more, every call. All other calls return a simple block.
        switch(list_availBonuses.Count)
        {
            case 0:
                return (Resources.Load(StaticParams.list_SimplePlocks[Random.Range(0, StaticParams.list_SimplePlocks.Length)]) as GameObject);
            case 1: 
                if ( (callCounter==1) || (callCounter % 4== 0) )
                {
                    return list_availBonuses[Random.RandomRange(0, list_availBonuses.Count)];
                }
                else
                {
                    return (Resources.Load(StaticParams.list_SimplePlocks[Random.Range(0, StaticParams.list_SimplePlocks.Length)]) as GameObject);
                }
            case 2:
                if ((callCounter == 1) || (callCounter % 3 == 0))
                {
                    return list_availBonuses[Random.RandomRange(0, list_availBonuses.Count)];
                }
                else
                {
                    return (Resources.Load(StaticParams.list_SimplePlocks[Random.Range(0, StaticParams.list_SimplePlocks.Length)]) as GameObject);
                }
            case 3:
                if ((callCounter == 1) || (callCounter % 2 == 0))
                {
                    return list_availBonuses[Random.RandomRange(0, list_availBonuses.Count)];
                }
                else
                {
                    return (Resources.Load(StaticParams.list_SimplePlocks[Random.Range(0, StaticParams.list_SimplePlocks.Length)]) as GameObject);
                }
            default:
                return list_availBonuses[Random.RandomRange(0, list_availBonuses.Count)];

        }
        
    }
}
