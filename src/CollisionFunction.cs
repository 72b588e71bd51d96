/*
 * Decides what happens when the player head, the rival AI head, an aggressive species or the green
 * ability touches another collider. Each OnCollision overload filters the collider, checks level
 * eligibility, eat cooldown, level change and the eatFirst list, then either calls EatFunction or
 * EatFunctionCompetitiveAI, or plays the eaten effect. The two eat functions share one scoring
 * routine over the singletons Head.instance and CompetitiveAIHead.instance and bump the static
 * CompetitiveScoreCounter tallies.
 */
using UnityEngine;

public class CollisionFunction {
  public static void OnCollision(Head me, Collider otherCollider) {
    // Aggressive species never go through this path; the AggressiveSpecie overload handles their
    // contact with a head.
    if (otherCollider.GetComponent<AggressiveSpecie>())
      return;
    Specie otherSpecie = otherCollider.GetComponent<Specie>();
    if (!otherSpecie)
      return;

    //Si el que hizo contacto tiene nivel de vida menor o igual al del player...
    if (CheckEatPosibilityForPlayer(me, otherSpecie)) {

        if (!me.CanIEat())
          return;

        if (me.AmIChangingLevelOnNotBosLevel())
          return;
        bool blockedByEatFirst = false;
        // Any non-null entry blocks eating; destroyed Unity objects compare equal to null, so the
        // species becomes edible once every eatFirst species is gone.
        foreach (Specie specie in otherSpecie.eatFirst) {
          if (specie != null)
            blockedByEatFirst = true;
        }
        if (blockedByEatFirst) {
          me.eatMeFX();
          return;
        }
        EatFunction(otherSpecie);

    }
    else {

        // An ineligible plain species only triggers the eaten effect here; no score is taken,
        // unlike the aggressive case.
        me.eatMeFX();

    }
  }

  /// <summary>
  /// The rival skips the level check and, when blocked by eatFirst, returns without any effect.
  /// </summary>
  public static void OnCollision(CompetitiveAIHead me, Collider otherCollider) {
    if (otherCollider.GetComponent<AggressiveSpecie>())
      return;
    Specie otherSpecie = otherCollider.GetComponent<Specie>();
    if (!otherSpecie)
      return;
    if (!me.CanIEat())
      return;
    if (me.AmIChangingLevelOnNotBosLevel())
      return;
    bool blockedByEatFirst = false;
    foreach (Specie specie in otherSpecie.eatFirst) {
      if (specie != null)
        blockedByEatFirst = true;
    }
    if (blockedByEatFirst)
      return;
    CollisionFunction.EatFunctionCompetitiveAI(otherSpecie);
  }

  public static void OnCollision(AggressiveSpecie me, Collider otherCollider)
  {
      if (otherCollider.GetComponent<Specie>())
      return;

        // The head reached is always the Head.instance singleton, not the component on the
        // collider.
        if (otherCollider.GetComponent<Head>() != null)
        {
        
            Head head = Head.instance;

            //Si el que hizo contacto tiene nivel de vida menor o igual al del player...
            if (CheckEatPosibilityForPlayer(Head.instance, me.specie))
            {
            
                //Si no lo puedo comer me voy

                if (!head.CanIEat())
                    return;

                if (head.AmIChangingLevelOnNotBosLevel())
                    return;

                EatFunction(me.specie);
            
            }
            else
            {
            
                // Each loss is a truncated percentage of the colour score, clamped to [minEat,
                // maxEat]. For example, blueScore 200 at percentEat 10 gives 20; with minEat 5 and
                // maxEat 15 it becomes 15. If minEat exceeds maxEat, the first branch wins.
                int bluePoints = (int)(head.blueScore * (me.percentEat / 100f));
                int redPoints = (int)(head.redScore * (me.percentEat / 100f));
                int greenPoints = (int)(head.greenScore * (me.percentEat / 100f));

                if(redPoints < me.minEat) {
                    redPoints = me.minEat;
                } else if (redPoints > me.maxEat) {
                    redPoints = me.maxEat;
                }

                if(greenPoints < me.minEat) {
                    greenPoints = me.minEat;
                } else if (greenPoints > me.maxEat) {
                    greenPoints = me.maxEat;
                }

                if(bluePoints < me.minEat) {
                    bluePoints = me.minEat;
                } else if (bluePoints > me.maxEat) {
                    bluePoints = me.maxEat;
                }

                head.blueScore -= bluePoints;
                head.redScore -= redPoints;
                head.greenScore -= greenPoints;

                head.eatMeFX();

            }
        }
        else if (otherCollider.GetComponent<CompetitiveAIHead>())
        {
            CompetitiveAIHead competitiveAiHead = CompetitiveAIHead.instance;

            // As the player is, the rival is bitten by a hostile one above its level.
            if (me.specie.minLevel != 0 && (me.specie.minLevel < 0 || me.specie.minLevel > competitiveAiHead.subLevel))
            {
                competitiveAiHead.eatMeFX();
                return;
            }
            if (!competitiveAiHead.CanIEat())
            {
                return;
            }
            if (competitiveAiHead.AmIChangingLevelOnNotBosLevel())
            {
                return;
            }

            EatFunctionCompetitiveAI(me.specie);
        }
    }

    /// <summary>
    /// Eats on the player's behalf with only the level check; CanIEat, level change and eatFirst
    /// are not consulted.
    /// </summary>
    public static void OnCollision(GreenSpecielAbility me, Collider otherCollider) {
     Specie otherSpecie = otherCollider.GetComponent<Specie>();
      if (otherSpecie == null)
        return;

      if (CheckEatPosibilityForPlayer(Head.instance, otherSpecie))
        EatFunction(otherSpecie);
     else
        Head.instance.eatMeFX();
    }


  private static void EatFunction(Specie sp){
    Head head = Head.instance;
    head.SetEatCooldown();
    head.WingsAdjuster();
    int redS = sp.redS;
    int greenS = sp.greenS;
    int blueS = sp.blueS;
    int whiteS = sp.whiteS;
    head.redScore += redS;
    head.blueScore += blueS;
    head.greenScore += greenS;
    // White points go to the channel chosen by color: 0 to blue, 1 to red, 2 to green. Any other
    // value drops them.
    switch (head.color) {
      case 0:
        head.blueScore += whiteS;
        break;
      case 1:
        head.redScore += whiteS;
        break;
      case 2:
        head.greenScore += whiteS;
        break;
    }
    head.adjustTail();
    sp.Kill();
    head.eatFX();
    // Only a strictly largest channel picks red (1) or blue (0); ties fall through to 2. For
    // example, red 3, blue 3, green 1 gives 2.
    if (redS > blueS && redS > greenS)
      head.tailEffect1(1);
    else if (blueS > redS && blueS > greenS)
      head.tailEffect1(0);
    else
      head.tailEffect1(2);

    CompetitiveScoreCounter.myScore += 1;
  }

  private static void EatFunctionCompetitiveAI(Specie sp) {
    CompetitiveAIHead competitiveAiHead = CompetitiveAIHead.instance;
    competitiveAiHead.SetEatCooldown();
    competitiveAiHead.WingsAdjuster();
    int redS = sp.redS;
    int greenS = sp.greenS;
    int blueS = sp.blueS;
    int whiteS = sp.whiteS;
    competitiveAiHead.redScore += redS;
    competitiveAiHead.blueScore += blueS;
    competitiveAiHead.greenScore += greenS;
    switch (competitiveAiHead.color) {
      case 0:
        competitiveAiHead.blueScore += whiteS;
        break;
      case 1:
        competitiveAiHead.redScore += whiteS;
        break;
      case 2:
        competitiveAiHead.greenScore += whiteS;
        break;
    }
    competitiveAiHead.adjustTail();
    // Unlike the player path, which uses Kill's default, this passes false.
    sp.Kill(false);
    competitiveAiHead.eatFX();
    if (redS > blueS && redS > greenS)
      competitiveAiHead.tailEffect1(1);
    else if (blueS > redS && blueS > greenS)
      competitiveAiHead.tailEffect1(0);
    else
      competitiveAiHead.tailEffect1(2);

    CompetitiveScoreCounter.aiScore += 1;
  }

  private static bool CheckEatPosibilityForPlayer(Head head, Specie specie) {
        // A minLevel of 0 is always edible, a negative one never, and a positive one when it is at
        // most subLevel. For example, 4 against subLevel 4 is edible, and -1 is not.
        return (specie.minLevel >= 0 && specie.minLevel <= head.subLevel) || specie.minLevel == 0;
      }
}
