/*
 * Records every included ISnapshot in the scene into a ring buffer, one frame per 0.2 s of fixed
 * time, and lets the player freeze time and scrub back through the last 20 s. DelayedGrab waits
 * for "R_CanDrive", measures each snapshot to set the stride, allocates the buffer and then
 * records on each frame while not backing up. LateUpdate enters and leaves backing-up on the
 * rewind buttons. Backup moves resumeOffset with the axis and restores that frame, and leaving
 * sets recordOffset just past it, so newer frames are overwritten. Charges limit how many sessions
 * cost a move.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Rewired;


public class Rewind : MonoBehaviour {
	public static Rewind inst;

	public Animator inOutAnim;
	public Image rewindBarBG;
	public Image rewindBar;
	public Image rewindBarBGMobile;
	public Image rewindBarMobile;

	const float BufferDuration = 20f;
	const float BufferResolution = 0.2f;
	/// <summary>
	/// Frames held, 20 / 0.2, roughly 100.
	/// </summary>
	const int BufferSize = (int)(BufferDuration / BufferResolution);

	float[] buffer;
	/// <summary>
	/// recordOffset and resumeOffset only grow, and modulo buffer.Length gives the ring position;
	/// resumeLimit is the oldest offset still held.
	/// </summary>
	int recordOffset;
	int resumeOffset;
	int stride;
	int resumeLimit;
	
	public bool usedRewind;
	public int charges = 3;
	
	public Player player;
	public bool backingUp;
	float normalTimeScale;
	int counter;
	public bool chargeUsed;

	List<ISnapshot> snapshots = new List<ISnapshot>();

	int time = -1;

	public int autoBackCounter = -1;


	/// <summary>
	/// With recordOffset equal to resumeLimit, LateUpdate refuses to rewind until a new frame is
	/// recorded.
	/// </summary>
	public void Reset() {
		recordOffset = 0; 
		resumeOffset = 0; 
		resumeLimit = 0;
	}
	
	void Awake() {
		inst = this;
		// LateUpdate does not run while the component is disabled; the recording coroutine is
		// started anyway.
		enabled = false;
		StartCoroutine(DelayedGrab());
		
		player = ReInput.players.GetPlayer(0);

		// The lapGivesRewind perk sets starting charges to 1.
		if(Perks.PerkRegistry.lapGivesRewind) {
			charges = 1;
		}

		TWK.Retries = charges;
		TWK.StartRetries = charges;

		TWK.RewindBackingUp = 0;
		usedRewind = false;
	}
	
	IEnumerator DelayedGrab() {
		yield return ReadySteady.WaitForIt ("R_CanDrive");
		stride = 0;
		var interfaces = 
			FindObjectsOfType<MonoBehaviour>()
			.OfType<ISnapshot>();

		foreach (var s in interfaces) {
			if (!s.Include())
				continue;

			snapshots.Add(s);

			// Storing into tempBuffer from 0 measures how many floats this snapshot writes; one
			// extra float per snapshot is added to the stride.
			int offset = 0;
			s.Store(tempBuffer, ref offset);
			offset++;

			stride += offset;
		}

		buffer = new float[stride * BufferSize];
		VeryLateRecordEverything();

		while (true) {
			yield return null;
			if (!backingUp) {
				VeryLateRecordEverything();
			}
		}
	}

	public void HandleSliderMoved() {
		Debug.Log("Slider moved!");
	}
	
	void LateUpdate() {

		if (TWK.ChallengeEventOver == 1) {
			return;
		}
		if (TWK.RacePaused == 1) {
			return;
		}

		TWK.RewindBackingUp = (backingUp ? 1 : 0);

		if (RacingContextManager.inst.activeRacingContexts.Count > 1) {
			return;
		}

		if (recordOffset == resumeLimit) {
			return;
		}

		if (player.GetButtonDown("RewindMobile") || player.GetButtonDown("Rewind") || autoBackCounter == counter) {
			autoBackCounter = -1;
			if (!backingUp && charges > 0) {
				Hullabaloo.DampGame(0f, 0.1f);
				Hullabaloo.DampMusic(0f, 0.1f);
				Hullabaloo.AutoPlay("RewindStop");
				Rumble.StopVibrate();
				
				backingUp = true;
				TWK.RewindBackingUp = (backingUp ? 1 : 0);
				inOutAnim.SetTrigger("Rewind_ACTIVE");

				normalTimeScale = Time.timeScale;
				Time.timeScale = 0f;

				// Starts from the newest recorded frame.
				resumeOffset = recordOffset - stride;
				chargeUsed = false;

				// Fraction of the buffer behind the current position; with a full buffer, (length
				// - stride) / length, for example 0.99 at 100 frames.
				rewindBarBG.fillAmount = rewindBar.fillAmount = ((float)resumeOffset - (float)resumeLimit) / (float)buffer.Length;
				rewindBarBGMobile.fillAmount = rewindBarMobile.fillAmount = ((float)resumeOffset - (float)resumeLimit) / (float)buffer.Length;
			} else if (backingUp) {
				Hullabaloo.DampGame(1f, 0.1f);
				Hullabaloo.DampMusic(1f, 0.1f);
				backingUp = false;
				TWK.RewindBackingUp = (backingUp ? 1 : 0);
				inOutAnim.SetTrigger("Rewind_INACTIVE");

				Time.timeScale = normalTimeScale;

				// Recording resumes just after the chosen frame, so the frames that followed it
				// get overwritten.
				recordOffset = resumeOffset + stride;
			}
			return;
		}

		if (backingUp) {
			Backup();

			rewindBar.fillAmount = ((float)resumeOffset - (float)resumeLimit) / (float)buffer.Length;
			rewindBarMobile.fillAmount = ((float)resumeOffset - (float)resumeLimit) / (float)buffer.Length;
		} else {
			TWK.FastForwardActive = 0;
			TWK.RewindActive = 0;
		}
	}

	void VeryLateRecordEverything() {
		if (buffer == null) {
			return;
		}
		// Stops recording once the auto-rewind target count is reached, so LateUpdate can trigger
		// the rewind on that same count.
		if (autoBackCounter == counter) {
			return;
		}

		// Stores at most one frame per 0.2 s bucket of fixed time.
		int _time = (int)(Time.fixedTime / BufferResolution);
		if (_time == time) {
			return;
		}
		time = _time;

		counter++;

		int offset = recordOffset % buffer.Length;
		for (int i = 0; i < snapshots.Count; i++) {
			snapshots[i].Store(buffer, ref offset);
		}
		recordOffset += stride;
		// Max keeps the oldest-valid mark from moving back after a rewind lowers recordOffset.
		resumeLimit = Mathf.Max(resumeLimit, recordOffset - buffer.Length);
	}

	float ticker;
	void Backup() {
		float axis = player.GetAxis("RewindAxis");
		TWK.FastForwardActive = (axis > 0.2f ? 1 : 0);
		TWK.RewindActive = (axis < -0.2f ? 1 : 0);

		if (Mathf.Abs(axis) > 0.2f) {
			// Half the axis per frame, so full deflection steps one recorded frame every two
			// rendered frames; each step is clamped between resumeLimit and the newest frame.
			ticker += axis * 0.5f;
			if (TWK.PauseActive == 1)
				Hullabaloo.AutoPlay("RewindMove");
			TWK.PauseActive = 0;
		} else {
			ticker = 0;
			TWK.PauseActive = 1;
		}

		int oldOffset = resumeOffset;
		while (ticker <= -1) {
			resumeOffset = Mathf.Max(resumeLimit, resumeOffset - stride);
			ticker++;
		}
		while (ticker >= 1) {
			resumeOffset = Mathf.Min(recordOffset - stride, resumeOffset + stride);
			ticker--;
		}

		// deduct a charge for a new backin' up sesh
		if (resumeOffset != oldOffset && !chargeUsed) {
			chargeUsed = true;
			usedRewind = true;
			if ( (charges > 1) || !Perks.PerkRegistry.infiniteRewinds ) {
				charges--;
			}

			TWK.Retries = charges;
		}

		// Restores every frame, even when the position has not moved, which keeps objects held at
		// the chosen moment.
		int readOffset = resumeOffset % buffer.Length;
		for (int i = 0; i < snapshots.Count; i++) {
			snapshots[i].Retrieve(buffer, ref readOffset);
		}
	}

    /// <summary>
    /// Returns false when no Rewind instance exists.
    /// </summary>
    public static bool HasUsedRewinds() {
		if(inst == null) {
			return false;
		}
		return inst.usedRewind;
    }
    /// <summary>
    /// Scratch space used only to measure snapshot sizes, so no single snapshot may write more than
    /// 200 floats.
    /// </summary>
    private static float[] tempBuffer = new float[200];
}
