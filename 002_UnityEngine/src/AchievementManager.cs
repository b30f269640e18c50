/*
 * Submits one-time achievements through PluginScript.Instance: multiplier and power-up thresholds,
 * a blade kill and all four ships at max power. Each static flag starts true and is cleared just
 * before its submission, so every achievement is sent at most once while the class stays loaded,
 * even if the triggering call repeats.
 */
using UnityEngine;

public static class AchievementManager
{

    private static bool blade = true;
    private static bool over9000 = true;
    private static bool multiply100X = true;
    private static bool multiply300X = true;
    private static bool multiply500X = true;
    private static bool power100 = true;
    private static bool power300 = true;
    private static bool power500 = true;

    public static void submitAchievement(string id)
    {
        PluginScript.Instance.submitAchievement(id);
			
    }

    /// <summary>
    /// Thresholds are checked independently, so one call can send several: a multiplier of 350
    /// sends 100X and 300X but not 500X.
    /// </summary>
    public static void checkMultiplyAchievements(float multiply)
    {
        if (multiply >= 100 && multiply100X)
        {
            multiply100X = false;
            submitAchievement("com.renrivan.game.Squadron1945.100X");
        }
        if (multiply >= 300 && multiply300X)
        {
            multiply300X = false;
            submitAchievement("com.renrivan.game.Squadron1945.300X");
        }
        if (multiply >= 500 && multiply500X)
        {
            multiply500X = false;
            submitAchievement("com.renrivan.game.Squadron1945.500X");
        }
    }

    public static void collectPowerUp()
    {
        // The count PrefManager returns is what gets compared, so a count of 300 also sends
        // Power100 if that one is still pending.
        int nb = PrefManager.collectPowerUp();
        if (nb >= 100 && power100)
        {
            power100 = false;
            submitAchievement("com.renrivan.game.Squadron1945.Power100");
        }
        if (nb >= 300 && power300)
        {
            power300 = false;
            submitAchievement("com.renrivan.game.Squadron1945.Power300");
        }
        if (nb >= 500 && power500)
        {
            power500 = false;
            submitAchievement("com.renrivan.game.Squadron1945.Power500");
        }
    }

    public static void bladeAchievement()
    {
        if (blade)
        {
            blade = false;
            submitAchievement("com.renrivan.game.Squadron1945.Reaper");
        }
    }

    public static void maxPowerShip(int shipId)
    {
        // Once Over9000 is sent, later calls return here and no longer record the ship with
        // PrefManager.
        if (!over9000)
            return;

        PrefManager.setMaxPower(shipId);
        int nbMaxPower = 0;
        // Ships 0 to 3 are counted, and all four must be flagged at max power; with three flagged
        // the achievement stays pending.
        for (int i = 0; i < 4; ++i)
        {
            if (PrefManager.getMaxPower(i))
                nbMaxPower++;
        }

        if (nbMaxPower >= 4)
        {
            over9000 = false;
            submitAchievement("com.renrivan.game.Squadron1945.Over9000");
        }
    }
}
