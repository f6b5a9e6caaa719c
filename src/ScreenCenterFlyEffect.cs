/*
 * Shows a screen-centre popup of experience and power changes, and for gains sends a particle
 * effect to the avatar icon or the power label. expPowerFly counts the non-zero values and, if
 * any, starts a coroutine that waits 2.2 s, spawns the popup through collectResTween, then fills,
 * colours and lays out its rows. Each positive value starts collectionExpPower, staggered by its
 * order. That coroutine instantiates collectEffectPrefab under the chrome and tweens it along a
 * curved path. When the tween finishes, ScreenCenterEffectTweenFinished posts a notification
 * chosen from the effect's name and destroys the effect.
 */
using SELSAVIO;
using SELSAVIO.I18N;
using SELSAVIO.MVC;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenCenterFlyEffect : FlyEffect
{
	public GameObject collectEffectPrefab;
	
	private const float duration = 1.5f;
	private readonly Vector3 FROM_POS = new Vector3(0f, 0f, 0f);
	private readonly Vector3 TO_POS = new Vector3(0f, 0f, 0f);
	private readonly Vector3 EXP_LOCAL_POS = new Vector3(-16f, -38f, 0f);
	private readonly Vector3 POWER_LOCAL_POS = new Vector3(-16f, 12f, 0f);
	private readonly Vector3 MIDDLE_LOCAL_POS = new Vector3(-16f, -8f, 0f);
	
	public void expPowerFly(int diffExp, long diffPower)
	{
		int count = 0;
		if (diffExp != 0)
			count++;
		if (diffPower != 0)
			count++;
		
		if (count == 0)
			return;
		
		StartCoroutine(expPowerFlying(diffExp, diffPower, count));
	}
	
	private IEnumerator expPowerFlying(int diffExp, long diffPower, int count)
	{
		yield return new WaitForSeconds(2.2f);
		
		// The cast requires the icon produced by collectResTween to be an ExpPowerFlyIcon; any
		// other type throws InvalidCastException.
		ExpPowerFlyIcon flyIcon = (ExpPowerFlyIcon)flyTween(FROM_POS, TO_POS);
		
		int i = 0;
		if (diffPower != 0)
		{
			flyIcon.powerLabel.text = I18n.T("common.power");
			
			if (diffPower > 0)
			{
				flyIcon.powerValue.text = "+" + diffPower;
				ItemProxy.Instance.setAddTextColor(flyIcon.powerValue);
			}
			else
			{
				flyIcon.powerValue.text = diffPower.ToString();
				ItemProxy.Instance.setSubTextColor(flyIcon.powerValue);
			}
			
			flyIcon.power.SetActive(true);
			// With a single non-zero value, that row sits at MIDDLE_LOCAL_POS and the other row is
			// hidden. With both values, power goes above exp.
			if (count == 1)
			{
				flyIcon.power.transform.localPosition = MIDDLE_LOCAL_POS;
				flyIcon.exp.SetActive(false);
			}
			else
				flyIcon.power.transform.localPosition = POWER_LOCAL_POS;
			
			// i++ numbers only the positive values, so when both are gains the power effect starts
			// at 1.0 s and the exp effect at 1.1 s.
			if(diffPower > 0)
				StartCoroutine(collectionExpPower(flyIcon.powerSprite.spriteName, flyIcon.powerSprite.transform.position, i++));
		}
		
		if (diffExp != 0)
		{
			flyIcon.expLabel.text = I18n.T("common.xp");
			
			if (diffExp > 0)
			{
				flyIcon.expValue.text = "+" + diffExp;
				ItemProxy.Instance.setAddTextColor(flyIcon.expValue);
			}
			else
			{
				flyIcon.expValue.text = diffExp.ToString();
				ItemProxy.Instance.setSubTextColor(flyIcon.expValue);
			}
			
			flyIcon.exp.SetActive(true);
			if (count == 1)
			{
				flyIcon.exp.transform.localPosition = MIDDLE_LOCAL_POS;
				flyIcon.power.SetActive(false);
			}
			else
				flyIcon.exp.transform.localPosition = EXP_LOCAL_POS;
			
			if(diffExp > 0)
				StartCoroutine(collectionExpPower(flyIcon.expSprite.spriteName, flyIcon.expSprite.transform.position, i++));
		}
		
		// Places each value to the right of its label: label x + half the label width + half the
		// value width + an 8-pixel gap. A label at x 0 with width 60 and a value 40 wide puts the
		// value at x 58. Both rows are laid out even when one is hidden.
		flyIcon.expValue.transform.localPosition = new Vector3(flyIcon.expLabel.transform.localPosition.x + flyIcon.expLabel.width / 2 + flyIcon.expValue.width / 2 + 8f, flyIcon.expValue.transform.localPosition.y, 0f);
		flyIcon.powerValue.transform.localPosition = new Vector3(flyIcon.powerLabel.transform.localPosition.x + flyIcon.powerLabel.width / 2 + flyIcon.powerValue.width / 2 + 8f, flyIcon.powerValue.transform.localPosition.y, 0f);
		
		TweenAlpha tweenAlpha = flyIcon.gameObject.GetComponent<TweenAlpha>();
		tweenAlpha.duration = duration;
		tweenAlpha.PlayForward();
	}
	
	private FlyIcon flyTween(Vector3 resPos, Vector3 desPos, string sprite = null)
	{
		return collectResTween(resPos, desPos, duration, sprite, null, 10f, 0, false, false, false, 0f);
	}
	
	private IEnumerator collectionExpPower(string spriteName,Vector3 position, int i)
	{
		yield return new WaitForSeconds(1f + i*0.1f);
		GameObject effect = Instantiate( collectEffectPrefab );
		effect.transform.parent = MainGame.Instance.chrome.transform;
		effect.transform.Reset();
		ParticleSystem ps = effect.GetComponent<ParticleSystem>();
		ParticleSystem[] childPS = effect.GetComponentsInChildren<ParticleSystem>();
		TweenPosition tp = effect.AddComponent<TweenPosition>();
		// The extra key at time 0.5 bends the progress curve, and smoothing every key's tangent
		// keeps the motion continuous through it.
		tp.animationCurve.AddKey(new Keyframe(0.5f, 0.15f));
		var length = tp.animationCurve.keys.Length;
		for (var j = 0; j < length; j++) 
		{ 
			tp.animationCurve.SmoothTangents( j,0.5f ); 
		} 		
		tp.worldSpace = true;
		tp.from = position;
		// The name set here is what ScreenCenterEffectTweenFinished tests, so the two must match.
		// Any sprite other than "ico_xp" is treated as power.
		if(spriteName == "ico_xp")
		{
			effect.name = "collect_xp_particles";
			Color c = new Color(164f/255f, 134f/255f ,1f);
			// Only the RGB channels are replaced; each particle system keeps its own start alpha.
			c.a = ps.startColor.a;
			ps.startColor = c;
			foreach(ParticleSystem childParticle in childPS)
			{
				c.a = childParticle.startColor.a;
				childParticle.startColor = c;
			}
			tp.to = MainGame.Instance.chrome.avatar.avatarIco.transform.position;
		}
		else
		{
			effect.name = "collect_power_particles";
			Color c = new  Color(0f, 199f/255f ,1f);
			c.a = ps.startColor.a;
			ps.startColor = c;
			foreach(ParticleSystem childParticle in childPS)
			{
				c.a = childParticle.startColor.a;
				childParticle.startColor = c;
			}
			tp.to = MainGame.Instance.chrome.resource.lblPower.transform.position;
		}
		// Flight time grows at 0.5 s per world unit, so a 3-unit trip takes 1.5 s.
		tp.duration = Vector3.Distance(tp.from, tp.to) * 0.5f;
	
		EventDelegate ed = new EventDelegate(this, "ScreenCenterEffectTweenFinished");
		// Binds the effect GameObject as the single argument the callback receives when the tween
		// finishes.
		ed.parameters[0] = new EventDelegate.Parameter{obj = effect, field="effectGO"};
		tp.onFinished.Add( ed);
		tp.Play();
	}

	public void ScreenCenterEffectTweenFinished(GameObject ob)
	{
		// Any name other than collect_xp_particles posts the power notification.
		if(ob.name == "collect_xp_particles")
		{
			Facade.Instance.SendNotification( new DefaultNotication("collect_xp_effect"));
		}
		else
		{
			Facade.Instance.SendNotification( new DefaultNotication("collect_power_effect"));
		}
		
		GameObject.Destroy( ob);
	}
}
