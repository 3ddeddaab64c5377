/*
 * The base effect attached to a card co. It offers OnAdd and OnRemove hooks for subclasses. When
 * useTimer is set, Update counts timer down and sets removeMe once it reaches zero or below.
 * Actual removal is left to whatever reads removeMe.
 */
using UnityEngine;

public class BaseEffectClass {
	protected string eftName = string.Empty;
	public bool removeMe{get;set;}
	public float timer;
	public bool isAura;
	public bool useTimer = true;
	public CardObjects co{get;set;}
    public VisualEffectBase visualEffect { get; set; }

	/// <summary>
	/// Empty until a subclass sets eftName; auras use it as their co.auraEffects key.
	/// </summary>
	public string name{
		get {
			return eftName;
		}
	}

	public BaseEffectClass (){
		removeMe = false;
	}
	
	public void MarkRemove () {
		this.removeMe = true;
	}
	
	public virtual void OnAdd () {
	}
	
	public virtual void OnRemove () {

	}
	
	public virtual void Update (float elapsedTime) {
		if (useTimer) {
			this.timer -= elapsedTime;
			// Example: a timer of 0.1 with elapsed 0.2 becomes -0.1 and is marked.
			if (this.timer <= 0f) {
				MarkRemove();
			}
		}
	}

    public void removeVisualEffects()
    {
        if (visualEffect != null)
        {
            visualEffect.removeVisualEffect();
            visualEffect = null;
        }
    }

    public void triggerEffects()
    {
        if (visualEffect != null)
        {
            visualEffect.trigger();
        }
    }

}
