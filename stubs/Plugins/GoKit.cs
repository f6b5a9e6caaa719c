// Stand-in for GoKit: GoTween (localPosition), GoTweenConfig, GoTweenFlow and GoTweenCollectionConfig, advanced on the engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A tween or flow: runs over duration * iterations, forward or backwards, and calls its complete handler at either end.</summary>
public abstract class AbstractGoTween {
	static readonly List<AbstractGoTween> live = new List<AbstractGoTween>();

	protected float duration;
	protected int iterations = 1;
	float elapsed;
	bool running;
	Action<AbstractGoTween> onComplete;
	internal bool inFlow;

	public bool isReversed { get; private set; }

	internal float totalDuration { get { return duration * iterations; } }

	public void setOnCompleteHandler(Action<AbstractGoTween> onComplete) { this.onComplete = onComplete; }
	public void pause() { running = false; }
	public void playForward() { isReversed = false; play(); }
	public void playBackwards() { isReversed = true; play(); }

	void play() {
		running = true;
		if (inFlow || live.Contains(this))
			return;
		PluginRunner.Ensure();
		if (live.Count == 0)
			PluginRunner.Tick += tickAll;
		live.Add(this);
	}

	static void tickAll(float dt) {
		foreach (AbstractGoTween t in live.ToArray())
			if (!t.update(dt))
				live.Remove(t);
		if (live.Count == 0)
			PluginRunner.Tick -= tickAll;
	}

	/// <summary>Advances by dt; false once it has stopped.</summary>
	bool update(float dt) {
		if (!running)
			return false;
		elapsed = Mathf.Clamp(elapsed + (isReversed ? -dt : dt), 0f, totalDuration);
		if (!goTo(elapsed))
			return running = false;
		if (isReversed ? elapsed > 0f : elapsed < totalDuration)
			return true;
		running = false;
		if (onComplete != null)
			onComplete(this);
		return running;
	}

	/// <summary>Shows the state at time t of the whole run; false when the target is gone.</summary>
	internal bool goTo(float t) {
		if (duration <= 0f || iterations <= 1)
			return goToIteration(t);
		int n = Math.Min((int)(t / duration), iterations - 1);
		return goToIteration(t - n * duration);
	}

	protected abstract bool goToIteration(float t);
}

/// <summary>Moves a transform's localPosition from where it is when first run to the configured end.</summary>
public class GoTween : AbstractGoTween {
	readonly Transform target;
	readonly GoTweenConfig config;
	Vector3 start, end;
	bool started;

	public GoTween(object target, float duration, GoTweenConfig config) {
		this.target = target as Transform;
		this.duration = duration;
		this.config = config;
		iterations = config.iterations;
	}

	protected override bool goToIteration(float t) {
		if (target == null)
			return false;
		if (!started) {
			started = true;
			start = target.localPosition;
			end = config.isRelative ? start + config.endValue : config.endValue;
		}
		float f = duration > 0f ? Mathf.Clamp01(t / duration) : 1f;
		target.localPosition = start + (end - start) * f;
		return true;
	}
}

/// <summary>What a GoTween animates: localPosition only here.</summary>
public class GoTweenConfig {
	internal Vector3 endValue;
	internal bool isRelative;
	internal int iterations = 1;

	public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false) {
		this.endValue = endValue;
		this.isRelative = isRelative;
		return this;
	}

	public GoTweenConfig setIterations(int iterations) {
		this.iterations = iterations;
		return this;
	}
}

public class GoTweenCollectionConfig {
	internal int iterations = 1;

	public GoTweenCollectionConfig setIterations(int iterations) {
		this.iterations = iterations;
		return this;
	}
}

/// <summary>Tweens placed on one timeline at their start times; lasts until the last one ends.</summary>
public class GoTweenFlow : AbstractGoTween {
	readonly List<KeyValuePair<float, AbstractGoTween>> items = new List<KeyValuePair<float, AbstractGoTween>>();

	public GoTweenFlow(GoTweenCollectionConfig config) {
		iterations = config.iterations;
	}

	public GoTweenFlow insert(float startTime, AbstractGoTween item) {
		item.inFlow = true;
		items.Add(new KeyValuePair<float, AbstractGoTween>(startTime, item));
		duration = Math.Max(duration, startTime + item.totalDuration);
		return this;
	}

	protected override bool goToIteration(float t) {
		bool alive = true;
		foreach (KeyValuePair<float, AbstractGoTween> i in items)
			alive &= i.Value.goTo(Mathf.Clamp(t - i.Key, 0f, i.Value.totalDuration));
		return alive;
	}
}
