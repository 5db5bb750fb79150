/*
 * Holds the counters for a run and mirrors each into an optional UI Text whenever it changes. Each
 * Inc method adds its amount and then writes the new total to its label if one is assigned. A call
 * with zero therefore only refreshes the display. resetScores zeroes the run counters and uses
 * those zero increments to repaint every label, while money is left as it was and keeps
 * accumulating across resets.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scoring : Singleton<Scoring>
{
    private int clouds = 0;
    private int strikes = 0;
    private int animals = 0;
    private int humans = 0;
    private int damage = 0;
    private int score = 0;
    private float distance = 0f;
    private int money = 0;
    public Text cloudstxt;
    public Text strikestxt;
    public Text animalstxt;
    public Text humanstxt;
    public Text damagetxt;
    public Text scoretxt;
    public Text distancetxt;
    public Text moneytxt;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The value returned is the clamped total, so it never exceeds 100.
    /// </summary>
    public int GetDamage()
    {
        return damage;
    }

    public void resetScores()
    {
        clouds = 0;
        strikes = 0;
        animals = 0;
        humans = 0;
        damage = 0;
        score = 0;
        distance = 0;
        // Zero increments leave the values at zero and push them to the labels.
        IncScore(0);
        IncClouds(0);
        IncDamage(0);
        IncHumans(0);
        IncAnimals(0);
        IncDistance(0);
        IncStrikes(0);
    }
    public void IncMoney(int amt)
    {
        money += amt;
        if (moneytxt != null)
        {
            moneytxt.text = money.ToString();
        }
    }

    public void IncScore(int amt)
    {
        score += amt;
        if (scoretxt != null)
        {
            scoretxt.text = score.ToString();
        }
    }

    public void IncClouds(int amt)
    {
        clouds += amt;
        if (cloudstxt != null)
        {
            cloudstxt.text = clouds.ToString();
        }
    }

    public void IncDamage(int amt)
    {
        damage += amt;
        // Only an upper cap applies: 95 plus 10 gives 105, stored as 100. Negative amounts are not
        // bounded below.
        if (damage > 100)
        {
            damage = 100;
        }
        if (damagetxt != null)
        {
            damagetxt.text = damage.ToString();
        }
    }

    public void IncHumans(int amt)
    {
        humans += amt;
        if (humanstxt != null)
        {
            humanstxt.text = humans.ToString();
        }
    }



    public void IncAnimals(int amt)
    {
        animals += amt;
        if (animalstxt != null)
        {
            animalstxt.text = animals.ToString();
        }
    }

    /// <summary>
    /// Distance is a float, so the label shows its default string form, fraction included.
    /// </summary>
    public void IncDistance(float amt)
    {
        distance += amt;
        if (distancetxt != null)
        {
            distancetxt.text = distance.ToString();
        }
    }

    public void IncStrikes(int amt)
    {
        strikes += amt;
        if (strikestxt != null)
        {
            strikestxt.text = strikes.ToString();
        }
    }


}
