/*
 * Drives one laser's visuals and its looping sound. Enabling starts a loop through SoundManager
 * and disabling stops it, so the sound lasts exactly as long as the component is active. setLevel
 * picks the beam width, the impact and muzzle scales, and the colors for a power level. synchro
 * copies curve animation timing from a master laser so that paired lasers animate in step.
 */
using UnityEngine;

public class Laser : MonoBehaviour
{
	public LaserRay laser;
	public LaserImpact impact;
	public LaserImpact shoot;
	public Laser master;
    private int _currentLevel;

    private AudioSource _source;

	/// <summary>
	/// Each start/end pair holds identical values, so setColors gets a uniform color for every
	/// level.
	/// </summary>
	private Vector4 _colorBlueStart = new Vector4(0.05f, 0.38f, 0.79f, 1);
	private Vector4 _colorBlueEnd = new Vector4(0.05f, 0.38f, 0.79f, 1);
	private Vector4 _colorVioletStart = new Vector4(0.36f, 0.36f, 0.98f, 1);
	private Vector4 _colorVioletEnd = new Vector4(0.36f, 0.36f, 0.98f, 1);
	private Vector4 _colorRedStart = new Vector4(0.58f, 0.77f, 0.97f, 1);
	private Vector4 _colorRedEnd = new Vector4(0.58f, 0.77f, 0.97f, 1);


    private void OnEnable()
    {
        // This guard stops a second loop from starting while a source is still held.
        if (this._source == null)
        {
            this._source = SoundManager.Instance.PlaySound("sfx_ingame_laser1_loop");
        }
    }

    private void OnDisable()
    {
        if (this._source != null)
        {
            this._source.Stop();
            // Clearing the reference lets the next OnEnable start a fresh loop.
            this._source = null;
        }
    }

	/// <summary>
	/// Does nothing when master is null.
	/// </summary>
	public void synchro()
	{
		if (master != null)
		{
			// Components are paired by index, so this laser needs at least as many
			// LerpExtendedCurve components as the master, in the same order.
			LerpExtendedCurve[] mComps = master.laser.GetComponents<LerpExtendedCurve>();
			LerpExtendedCurve[] lComps = laser.GetComponents<LerpExtendedCurve>();
			
			for(int t = 0; t < mComps.Length; t++)
			{
				lComps[t].timeElased = mComps[t].timeElased;
			}
			
			mComps = master.shoot.GetComponents<LerpExtendedCurve>();
			lComps = shoot.GetComponents<LerpExtendedCurve>();
			
			for(int t = 0; t < mComps.Length; t++)
			{
				lComps[t].timeElased = mComps[t].timeElased;
			}
		}
	}

	public void setLevel(int level)
	{		
		// Levels above 4 clamp to 4. Negative levels are stored but match no case, so the visuals
		// stay unchanged.
		if(level>4) level=4;
		_currentLevel = level;
		switch (level)
		{              
		case 0: // Bleu 1			
			this.laser.LaserWidth = 0.5f;
			this.laser.setColors(_colorBlueStart, _colorBlueEnd);
			this.impact.transform.localScale = new Vector3(0.5f, 0.5f, 1);
			this.impact.setColors(_colorBlueStart, _colorBlueEnd);
			this.shoot.transform.localScale = new Vector3(0.3f, 0.5f, 1);
			this.shoot.setColors(_colorBlueStart, _colorBlueEnd);			
			break;
				  
		case 1:			
			this.laser.LaserWidth = 0.75f;	
			this.laser.setColors(_colorBlueStart, _colorBlueEnd);
			this.impact.transform.localScale = new Vector3(0.75f, 0.75f, 1);
			this.impact.setColors(_colorBlueStart, _colorBlueEnd);
			this.shoot.transform.localScale = new Vector3(0.4f, 0.625f, 1);
			this.shoot.setColors(_colorBlueStart, _colorBlueEnd);
			break;
				  
		case 2:
			this.laser.setColors(_colorBlueStart, _colorBlueEnd);			
			// From level 2 on, an object named "Laser_Center" gets a wider beam, for example 1.3
			// instead of 0.8.
			this.laser.LaserWidth =  name == "Laser_Center" ? 1.3f : 0.8f;			
			this.impact.transform.localScale = Vector3.one;
			this.impact.setColors(_colorBlueStart, _colorBlueEnd);
			this.shoot.transform.localScale = new Vector3(0.5f, 0.75f, 1);
			this.shoot.setColors(_colorBlueStart, _colorBlueEnd);
			break;
				  
		case 3:			
			this.laser.setColors(_colorVioletStart, _colorVioletEnd);
			this.laser.LaserWidth = name == "Laser_Center" ? 1.5f : 1.0f;			
			this.impact.transform.localScale = Vector3.one;
			this.impact.setColors(_colorVioletStart, _colorVioletEnd);
			this.shoot.transform.localScale = new Vector3(0.6f, 0.8f, 1);
			this.shoot.setColors(_colorVioletStart, _colorVioletEnd);
			break;
				  
		case 4:			
			this.laser.setColors(_colorRedStart, _colorRedEnd);
			this.laser.LaserWidth = name == "Laser_Center" ? 1.5f : 1.2f;			
			this.impact.transform.localScale = Vector3.one;
			this.impact.setColors(_colorRedStart, _colorRedEnd);
			this.shoot.transform.localScale = new Vector3(0.6f, 0.8f, 1);
			this.shoot.setColors(_colorRedStart, _colorRedEnd);
			break;
		}
	}
}
