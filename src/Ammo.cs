/*
 * Keeps the player's ammo count for each weapon and mirrors the counts in ManagerPlayerPrefs.
 * Start loads the five counts. HasAmmoFor spends one shot's cost, updates the label and saves.
 * SetAmmoForWeapon overwrites a count and saves, and OnApplicationQuit writes all five back.
 * UpdateAmmoGUI shows the count for a given weapon or hides the label. All of these share the five
 * count fields and the one ammoLabel, so the label shows whichever weapon was last spent or shown.
 */
using UnityEngine;



public class Ammo : MonoBehaviour
{
    public UILabel ammoLabel;

    /// <summary>
    /// One count per ammo weapon; every spend or overwrite saves the changed count right away.
    /// </summary>
    private int freezeWaterBalloonAmmo, DBW12_Ammo, W4Ammo, trippleWaterBalloonAmmo, grenadeAmmo;

    void Start()
    {
        // Each count is read by its key, with 10, 36, 36, 0 and 0 passed as the second argument;
        // the keys match the ones written below, mixed casing included.
        freezeWaterBalloonAmmo = ManagerPlayerPrefs.GetInt("FreezeWaterBalloonAmmo", 10);
        DBW12_Ammo = ManagerPlayerPrefs.GetInt("DBW12_Ammo", 36);
        W4Ammo = ManagerPlayerPrefs.GetInt("W4Ammo", 36);
        trippleWaterBalloonAmmo = ManagerPlayerPrefs.GetInt("trippleWaterBalloonAmmo", 0);
        grenadeAmmo = ManagerPlayerPrefs.GetInt("grenadeAmmo", 0);
    }


    /// <summary>
    /// Returns true only after taking one shot's cost: 6 for DBW12, 3 for W4 and 1 for the others.
    /// For example, DBW12 at 8 drops to 2, the label reads 2, the value is saved and the method
    /// returns true; at 5 nothing changes and it returns false. Weapons without a case here, such
    /// as Defualt or PlanePowerUp, always return false.
    /// </summary>
    public bool HasAmmoFor(Weapon weapon)
    {
        bool isOK = false;

        switch (weapon)
        {
            case Weapon.DBW12:
                if (DBW12_Ammo >= 6)
                {
                    DBW12_Ammo = DBW12_Ammo - 6;

                    if (DBW12_Ammo < 0)
                        DBW12_Ammo = 0;

                    //update label
                    SetAmmoLabel("" + DBW12_Ammo);

                    //save
                    ManagerPlayerPrefs.SetInt("DBW12_Ammo", DBW12_Ammo);

                    isOK = true;

                }

                break;

            case Weapon.FreezeWaterBalloon:

                if (freezeWaterBalloonAmmo >= 1)
                {
                    freezeWaterBalloonAmmo = freezeWaterBalloonAmmo - 1;

                    if (freezeWaterBalloonAmmo < 0)
                        freezeWaterBalloonAmmo = 0;

                    //update label
                    SetAmmoLabel("" + freezeWaterBalloonAmmo);

                    //save
                    ManagerPlayerPrefs.SetInt("FreezeWaterBalloonAmmo", freezeWaterBalloonAmmo);

                    isOK = true;

                }

                break;

            case Weapon.W4:
                if (W4Ammo >= 3)
                {
                    W4Ammo = W4Ammo - 3;

                    if (W4Ammo < 0)
                        W4Ammo = 0;

                    //update label
                    SetAmmoLabel("" + W4Ammo);

                    //save
                    ManagerPlayerPrefs.SetInt("W4Ammo", W4Ammo);

                    isOK = true;

                }

                break;
            case Weapon.TrippleWaterBalloon:

                if (trippleWaterBalloonAmmo >= 1)
                {
                    trippleWaterBalloonAmmo = trippleWaterBalloonAmmo - 1;

                    // Using the last triple balloon also drops the weapon through the SelectWeapon
                    // on this same GameObject, so that component must be present; the grenade case
                    // does the same.
                    if (trippleWaterBalloonAmmo <= 0)
                    {
                        trippleWaterBalloonAmmo = 0;
                        //remove from selected weapons

                        var sl = GetComponent<SelectWeapon>();
                        sl.RemoveWeapon(weapon);

                    }

                    //update label
                    SetAmmoLabel("" + trippleWaterBalloonAmmo);

                    //save
                    ManagerPlayerPrefs.SetInt("trippleWaterBalloonAmmo", trippleWaterBalloonAmmo);

                    isOK = true;

                }

                break;

            case Weapon.Grenade:

                if (grenadeAmmo >= 1)
                {
                    grenadeAmmo = grenadeAmmo - 1;

                    if (grenadeAmmo <= 0)
                    {
                        grenadeAmmo = 0;

                        //remove from selected weapons

                        var sl = GetComponent<SelectWeapon>();
                        sl.RemoveWeapon(weapon);
                    }

                    //update label
                    SetAmmoLabel("" + grenadeAmmo);

                    //save
                    ManagerPlayerPrefs.SetInt("grenadeAmmo", grenadeAmmo);

                    isOK = true;

                }

                break;



        }


        return isOK;
    }

    /// <summary>
    /// Counts are already saved on each change; this writes all five once more on quit.
    /// </summary>
    void OnApplicationQuit()
    {
        ManagerPlayerPrefs.SetInt("FreezeWaterBalloonAmmo", freezeWaterBalloonAmmo);
        ManagerPlayerPrefs.SetInt("DBW12_Ammo", DBW12_Ammo);
        ManagerPlayerPrefs.SetInt("W4Ammo", W4Ammo);
        ManagerPlayerPrefs.SetInt("trippleWaterBalloonAmmo", trippleWaterBalloonAmmo);
        ManagerPlayerPrefs.SetInt("grenadeAmmo",grenadeAmmo);

    }

    private void SetAmmoLabel(string s)
    {
        if (ammoLabel != null)
        {
            // Assigns only when the text differs, which skips a redundant label update.
            if (ammoLabel.text != s)
            {
                ammoLabel.text = s;
            }
        }
    }


    /// <summary>
    /// For ammo weapons this shows the count and enables the label; Defualt and PlanePowerUp hide
    /// the label instead. For any weapon without a case, the label is left as it was.
    /// </summary>
    public void UpdateAmmoGUI(Weapon weapon)
    {
        switch (weapon)
        {
            case Weapon.DBW12:
                {
                    SetAmmoLabel("" + DBW12_Ammo);
                    HideShowLabel(true);
                }
                break;

            case Weapon.FreezeWaterBalloon:
                {
                    SetAmmoLabel("" + freezeWaterBalloonAmmo);
                    HideShowLabel(true);

                }
                break;

            case Weapon.W4:
                {
                    SetAmmoLabel("" + W4Ammo);
                    HideShowLabel(true);
                }
                break;

            case Weapon.Defualt:

                HideShowLabel(false);

                break;
            case Weapon.Grenade:
                {
                    SetAmmoLabel("" + grenadeAmmo);
                    HideShowLabel(true);
                }
                break;

            case Weapon.PlanePowerUp:
                {
                    HideShowLabel(false);

                }
                break;

            case Weapon.TrippleWaterBalloon:
                {
                    SetAmmoLabel("" + trippleWaterBalloonAmmo);
                    HideShowLabel(true);
                }
                break;


        }
    }

    void HideShowLabel(bool isEnabled)
    {
        // Unlike SetAmmoLabel, this has no null check on ammoLabel, so UpdateAmmoGUI needs the
        // label assigned.
        if (ammoLabel.enabled != isEnabled)
        {
            ammoLabel.enabled = isEnabled;
        }
    }

    /// <summary>
    /// Replaces a count outright, with no range check and no label update; call UpdateAmmoGUI
    /// afterwards to refresh the display. Weapons without a case are ignored.
    /// </summary>
    public void SetAmmoForWeapon(Weapon weapon, int amount)
    {
        switch (weapon)
        {
            
            case Weapon.FreezeWaterBalloon:
                freezeWaterBalloonAmmo =amount;

                ManagerPlayerPrefs.SetInt("FreezeWaterBalloonAmmo", freezeWaterBalloonAmmo);
                break;

            case Weapon.W4:
                W4Ammo =amount;

                ManagerPlayerPrefs.SetInt("W4Ammo", W4Ammo);
                break;

            case Weapon.DBW12:
                DBW12_Ammo =amount;

                ManagerPlayerPrefs.SetInt("DBW12_Ammo", DBW12_Ammo);
                break;

            case Weapon.TrippleWaterBalloon:
                trippleWaterBalloonAmmo =amount;

                ManagerPlayerPrefs.SetInt("trippleWaterBalloonAmmo", trippleWaterBalloonAmmo);
                break;

            case Weapon.Grenade:
                grenadeAmmo =amount;

                ManagerPlayerPrefs.SetInt("grenadeAmmo", grenadeAmmo);
                break;

        }
    }

}
