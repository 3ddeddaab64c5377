using UnityEngine;

/// <summary>
/// Visual effect base.
/// </summary>
public class VisualEffectBase : MonoBehaviour {
	
	// External variables
	protected EffectStruct m_EffectStruct;
	
	// Particle effects
	protected GameObject m_currentEffects;
	
	//State machines
	protected int m_currentState;
	protected int m_prevState;
	
	protected delegate void UpdateDelegate();
	
   // Waiting time
   protected float 	m_waitingTime;
   protected bool 	m_bolWait;
	
	// Update delegate
	protected UpdateDelegate	mainUpdate;
	
	/// <summary>
	///  Awake this object.
	/// </summary>
	void Awake()
	{
		m_EffectStruct   = null;
		m_currentEffects = null;
		m_currentState   = (int)Enum.EffectProgress.EFFECT_NONE;
		m_prevState      = (int)Enum.EffectProgress.EFFECT_NONE;
		
		m_waitingTime = 0;
		m_bolWait     = false;
		
		mainUpdate = new UpdateDelegate(effectUpdate);
	}
	
	/// <summary>
	///  Init with a effect structure.
	/// </summary>
	/// <param name='_effectStruct'>
	/// _effect struct. 
	/// </param>
	public void initEffectStruct( EffectStruct _effectStruct )
	{
		// A clone is kept, so later changes to the caller's struct never reach a running effect.
		m_EffectStruct = _effectStruct.CloneNew();
		nameThisObject();
	}
	
	/// <summary>
	///  Init the Effects.
	/// </summary>
	public void trigger()
	{

		if( m_EffectStruct == null )
		{
			Debug.LogError("No Effects Struct can't Start Effect!");
			return;
		}
		
		m_currentState = (int)Enum.EffectProgress.EFFECT_NONE;
		m_prevState    = (int)Enum.EffectProgress.EFFECT_NONE;
		// States 0 to 3 run pre, middle, post and finish in turn; 4 means done and 5 means paused.
		checkNextStep();
	}

	/// <summary>
	///  Names the this object.
	/// </summary>
	protected virtual void nameThisObject()
	{
	}
	
	/// <summary>
	///  Checks the next step.
	/// </summary>
	protected void checkNextStep()
	{
		
		// Each step first drops the previous stage's object, so one stage effect exists at a time.
		if( m_currentEffects != null )
		{
			DestroyImmediate( m_currentEffects );
		}
		
		switch( m_currentState )
		{
			case (int)Enum.EffectProgress.EFFECT_NONE:
				// The state moves on before the step runs, because a step with nothing to show
				// calls checkNextStep again straight away.
				m_currentState = (int)Enum.EffectProgress.EFFECT_PRE;
				preStepExecution();
				// The sound plays after the step, so when a step advances at once, the next
				// stage's sound plays before this one's.
				AudioManager.playThisSound( m_EffectStruct.PreSoundEffect);
				break;
			case (int)Enum.EffectProgress.EFFECT_PRE:
				m_currentState = (int)Enum.EffectProgress.EFFECT_MIDDLE;
				middleStepExecution();
				AudioManager.playThisSound( m_EffectStruct.ProSoundEffect);
				break;
			case (int)Enum.EffectProgress.EFFECT_MIDDLE:
				m_currentState = (int)Enum.EffectProgress.EFFECT_POST;
				postStepExecution();
				AudioManager.playThisSound( m_EffectStruct.PosSoundEffect);
				break;
			case (int)Enum.EffectProgress.EFFECT_POST:
				m_currentState = (int)Enum.EffectProgress.EFFECT_FINISH;
				finishEffectsExecution();
				break;
			default:
				Debug.LogError( "Error in Effects! Unknown State: " + m_currentState );
				break;
		}
		
	}
	
	/// <summary>
	///  Pre step code.
	/// </summary>
	protected virtual void preStepExecution()
	{
		
	}
	
	/// <summary>
	///  Mid step code.
	/// </summary>
	protected virtual void middleStepExecution()
	{
		
	}
	
	/// <summary>
	///  Post step code.
	/// </summary>
	protected virtual void postStepExecution()
	{
		
	}
	
	/// <summary>
	///  Finish step code.
	/// </summary>
	protected virtual void finishEffectsExecution()
	{
		
	}
	
	/// <summary>
	///  Sets the required visual effect level.
	/// </summary>
	/// <param name='level'>
	/// Level of visual effect.
	/// </param>
	public virtual void setLevel( float level)
	{
		
	}


	/// <summary>
	/// Sets the waiting.
	/// </summary>
	/// <param name='_seconds'>
	/// _seconds to wait for.
	/// </param>
	protected void setWaiting( float _seconds )
	{
		m_bolWait = true;
		m_waitingTime = _seconds;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		if( mainUpdate != null )
		{
			mainUpdate();
		}
	}	
		
	/// <summary>
	/// Effects the update.
	/// </summary>
	protected void effectUpdate()
	{
		
		// Losing either unit ends the effect at once, whatever stage it is in.
		if( m_EffectStruct.targetObject() == null || m_EffectStruct.startObject() == null )
		{
			removeVisualEffect();
			return;
		}
		
		// State 5 means paused
		if( m_bolWait == false || m_currentState == (int)Enum.EffectProgress.EFFECT_PAUSE  )
		{
			return;
		}
		
		// Only setWaiting timers count down here; tween-driven stages advance from the tween's
		// oncomplete instead.
		m_waitingTime -= Time.deltaTime;
		if( m_waitingTime <= 0 )
		{
			// Time overshooting zero is dropped rather than carried into the next stage.
			m_waitingTime = 0;
			m_bolWait = false;
			checkNextStep();
		}
	}
		
	/// <summary>
	///  Pause the Effects.
	/// </summary>
	public void pauseEffects()
	{
		
		m_prevState    = m_currentState;
		// State 5 holds the timer in effectUpdate; m_prevState keeps the stage to return to on
		// resume.
		m_currentState = (int)Enum.EffectProgress.EFFECT_PAUSE;
		
		if( m_currentEffects )
		{
			iTween.Pause( gameObject );
			m_currentEffects.SetActiveRecursively( false);
		}
		
		if( particleSystem != null )
		{
			particleSystem.Stop();
		}
	}
	
	/// <summary>
	///  Resume the Effects.
	/// </summary>
	public void resumeEffects()
	{
		
		m_currentState = m_prevState;
		
		if( m_currentEffects )
		{
			iTween.Resume( gameObject );
			m_currentEffects.SetActiveRecursively( true );
		}
		
		if( particleSystem != null )
		{
			particleSystem.Play();
		}
	}
	
	/// <summary>
	/// Removes the visual effect.
	/// </summary>
	public void removeVisualEffect()
	{
		mainUpdate = null;
		DestroyImmediate( gameObject );
	}
}
