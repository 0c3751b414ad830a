/*
 * Holds one car's tunable stats as min/max/current triples, plus upgrade levels and step counts,
 * and persists them in PlayerPrefs under keys prefixed with the car's name. LoadData reads the
 * saved values, defaulting each stat to its Min (oilSpeed to its Max) and each level to 1. Upgrade
 * spends coins, moves one stat a fixed step toward its other bound, raises the matching level and
 * calls SaveData. ReadLevel and ReadMaxLevel map a buyType label to a level counter or to that
 * counter's top value.
 */
using UnityEngine;
[System.Serializable]
public class CarData
{
    public string name;
    public int price;


    public float maxSpeedMin;
    public float maxSpeedMax;
    public float maxSpeed;
    public float motoSpeedMin;
    public float motoSpeedMax;
    public float motoSpeed;

    public float carTorqueMin;
    public float carTorqueMax;
    public float carTorque;
    public float carWheelFrictionMin;
    public float carWheelFrictionMax;
    public float carWheelFriction;
    public float wheelDamperMin;
    public float wheelDamperMax;
    public float wheelDamper;
    public float nosTimeMin;
    public float nosTimeMax;
    public float nosTime;
    public float oilSpeedMin;
    public float oilSpeedMax;
    public float oilSpeed;
    public float downForceMin;
    public float downForceMax;
    public float downForce;

    public float wheel4Min;
    public float wheel4Max;
    public float wheel4;

    public string speicialProp;

    /// <summary>
    /// The Cut fields are step counts: each upgrade adds (Max - Min) / Cut to a stat, so Cut
    /// upgrades carry it from Min to Max. The four special upgrades share speicialCut and
    /// speicialLevel.
    /// </summary>
    public int engineCut;
    public int suspensionCut;
    public int tiresCut;
    public int speicialCut;
    public int engineLevel;
    public int suspensionLevel;
    public int tiresLevel;
    public int speicialLevel;
    /// <summary>
    /// Label of the upgrade that Upgrade applies, such as "ENGINE", "TIRES" or "NOS", matched by
    /// exact string.
    /// </summary>
    public string buyType;

    /// <summary>
    /// Keys are the car name followed by the field name, so two cars with the same name share saved
    /// data. Levels default to 1, meaning no upgrade bought yet.
    /// </summary>
    public void LoadData(){
		engineLevel = PlayerPrefs.GetInt(name+"engineLevel",1);
        suspensionLevel = PlayerPrefs.GetInt(name + "suspensionLevel", 1);
        tiresLevel  = PlayerPrefs.GetInt(name + "tiresLevel", 1);
        speicialLevel  = PlayerPrefs.GetInt(name + "speicialLevel", 1);

        maxSpeed = PlayerPrefs.GetFloat(name+"maxSpeed",maxSpeedMin);
        motoSpeed = PlayerPrefs.GetFloat(name + "motoSpeed", motoSpeedMin);
        carTorque = PlayerPrefs.GetFloat(name + "carTorque", carTorqueMin);
        carWheelFriction = PlayerPrefs.GetFloat(name + "carWheelFriction", carWheelFrictionMin);
        wheelDamper = PlayerPrefs.GetFloat(name + "wheelDamper", wheelDamperMin);
        nosTime = PlayerPrefs.GetFloat(name + "nosTime", nosTimeMin);
        // oilSpeed starts at its Max because FUEL upgrades lower it.
        oilSpeed = PlayerPrefs.GetFloat(name + "oilSpeed", oilSpeedMax);
        downForce = PlayerPrefs.GetFloat(name + "downForce", downForceMin);
        wheel4 = PlayerPrefs.GetFloat(name + "wheel4", wheel4Min);
    }

    public void SaveData(){
        PlayerPrefs.SetFloat(name + "maxSpeed", maxSpeed);
        PlayerPrefs.SetFloat(name + "motoSpeed", motoSpeed);
        PlayerPrefs.SetFloat(name + "carTorque", carTorque);
        PlayerPrefs.SetFloat(name + "carWheelFriction", carWheelFriction);
        PlayerPrefs.SetFloat(name + "wheelDamper", wheelDamper);
        PlayerPrefs.SetFloat(name + "nosTime", nosTime);
        PlayerPrefs.SetFloat(name + "oilSpeed", oilSpeed);
        PlayerPrefs.SetFloat(name + "downForce", downForce);
        PlayerPrefs.SetFloat(name + "wheel4", wheel4);

        PlayerPrefs.SetInt(name + "engineLevel",engineLevel);
        PlayerPrefs.SetInt(name + "suspensionLevel", suspensionLevel);
        PlayerPrefs.SetInt(name + "tiresLevel", tiresLevel);
        PlayerPrefs.SetInt(name + "speicialLevel", speicialLevel);
    }

	public void Upgrade(){
        // The cost uses the level before the increment below: at level 1 an upgrade costs 100
        // coins, and at level 3 it costs 300.
        GameMainCtrl.GetSingleton().iconNumber -= ReadLevel(buyType)*100;
		if(buyType == "ENGINE"){
            // Example: maxSpeedMin 30, maxSpeedMax 60 and engineCut 5 add 6 per upgrade, so the
            // value reaches 60 after five upgrades.
            maxSpeed += (maxSpeedMax - maxSpeedMin) / engineCut;
            motoSpeed += (motoSpeedMax - motoSpeedMin) / engineCut;
			engineLevel += 1;
        }
		if(buyType == "TIRES"){
			carWheelFriction += (carWheelFrictionMax - carWheelFrictionMin)/tiresCut;
			tiresLevel += 1;
        }
		if(buyType == "SUSPENSION"){
			wheelDamper += (wheelDamperMax- wheelDamperMin)/suspensionCut;
			suspensionLevel += 1;
        }
		if(buyType == "4WD"){
			wheel4 += (wheel4Max- wheel4Min)/speicialCut;
			speicialLevel += 1;
        }
		if(buyType == "MID-AIR CONTROL"){
            carTorque += (carTorqueMax - carTorqueMin) / speicialCut;
			speicialLevel += 1;
        }
		if(buyType == "STABILITY"){
			downForce += (downForceMax - downForceMin)/speicialCut;
			speicialLevel += 1;
        }
		if(buyType == "FUEL"){
			// FUEL is the one upgrade that subtracts, moving oilSpeed from its Max down toward its
			// Min.
			oilSpeed -= (oilSpeedMax - oilSpeedMin)/speicialCut;
			speicialLevel += 1;
        }
		if(buyType == "NOS"){
			nosTime += (nosTimeMax - nosTimeMin)/speicialCut;
			speicialLevel += 1;
        }
		// Saves every stat and level, not only the one that changed.
		SaveData();
	}

	public int ReadLevel(string type){
        if (type == "ENGINE")
        {
            return engineLevel;
        }
        if (type == "TIRES")
        {
            return tiresLevel;
        }
        if (type == "SUSPENSION")
        {
            return suspensionLevel;
        }
        if (type == "4WD")
        {
            return speicialLevel;
        }
        if (type == "MID-AIR CONTROL")
        {
            return speicialLevel;
        }
        if (type == "STABILITY")
        {
            return speicialLevel;
        }
        if (type == "FUEL")
        {
            return speicialLevel;
        }
        if (type == "NOS")
        {
            return speicialLevel;
        }
        // Unknown labels are logged and give -1.
        Debug.Log("noThisName");
        return -1;
    }

	/// <summary>
	/// Returns Cut + 1 because levels start at 1; engineCut 5 gives a top level of 6. Any label
	/// other than the first three, including an unknown one, falls through to the special count.
	/// </summary>
	public int ReadMaxLevel(string type){
        if (type == "ENGINE")
        {
            return engineCut+1;
        }
        if (type == "TIRES")
        {
            return tiresCut+1;
        }
        if (type == "SUSPENSION")
        {
            return suspensionCut+1;
        }
        return speicialCut+1;
    }
}
