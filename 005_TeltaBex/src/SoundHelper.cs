/*
 * Plays voice prompts either through a speech engine or by queuing sound files for a background
 * thread. Each public play method checks a sound type: non-zero sends text to the speech object
 * asynchronously, while zero builds file paths from the sound directory and extension, queues the
 * ones that exist and sets the shared event. One worker thread, created by StartPlay, waits on
 * that event when the queue is empty and plays dequeued files one by one. StopPlay sets the stop
 * flag and signals the event so the loop can exit, then aborts the thread and clears it.
 */
using System.Linq;
using System.IO;
using System;
namespace TeltaBex {
/// <summary>
/// 语音帮助类
/// </summary>
public class SoundHelper
{
	/// <summary>
	/// Null until StartPlay creates the worker and again after StopPlay, so StartPlay creates a new
	/// thread only when none is held.
	/// </summary>
	private System.Threading.Thread playThread;
	 
	/// <summary>
	/// Created signaled, so the worker's first wait on an empty queue returns at once.
	/// </summary>
	private System.Threading.ManualResetEvent playSignal;
	 
	/// <summary>
	/// Paths waiting to be played in order; callers enqueue while the worker dequeues on its own
	/// thread.
	/// </summary>
	private System.Collections.Concurrent.ConcurrentQueue<string> soundQueue;
	 
	private SoundSpeech speech;
	 
	private string soundExtension;
	 
	private string soundDirectory;
	 
	/// <summary>
	/// Set by StopPlay and read by the worker after each possible wait.
	/// </summary>
	private bool stopRequested;
	 

public void StartPlay() {
	SoundHelper.PlayWorker worker = null;
	
	worker = new SoundHelper.PlayWorker();
	worker.owner = this;
	// Cleared before the null check so a restart after StopPlay does not end the new loop at once.
	stopRequested = false;
	if (playThread == null) {
		worker.player = new System.Media.SoundPlayer();
		playThread = new System.Threading.Thread(new System.Threading.ThreadStart(worker.PlayLoop));
		// A background thread does not keep the process running on exit.
		SetThreadBackground(playThread, true);
		StartThread(playThread);
	}
}

public bool PlaySound(string str) {
	string text = null;
	
	// The speech rate is reapplied from the global speed on every call.
	if (GetSoundType() != 0) {
		SetSpeechRate(speech, GetSoundSpeed());
		SpeakAsync(speech, str);
		return true;
	}
	// The file name is the text followed by the configured extension; when that file is missing
	// nothing is queued and false is returned.
	text = ((string)(CombinePath(soundDirectory, ConcatStrings(str,soundExtension))));
	if (FileExists(text)) {
		soundQueue.Enqueue(text);
		SignalEvent(playSignal);
		return true;
	} else {
		return false;
	}
}

public void PlayReceiveMoney(decimal _money) {
	string text = null;
	
	if (GetSoundType() != 0) {
		SetSpeechRate(speech, GetSoundSpeed());
		SpeakAsync(speech, ConcatObjects(_money,GetResourceString(0)));
	} else {
		// Each character of the converted amount plus the suffix maps to its own sound file, and
		// characters without a file are skipped; the event is set once after all are queued.
		text = ((string)(ConcatStrings(new ConvertMoney().ConvertSum(_money),GetResourceString(0))));
		char[] array = ((char[])(StringToChars(text)));
		for (int i = 0;
		 i < array.Length;
		 i++) {
			char charVal = array[i];
			text = ((string)(CombinePath(soundDirectory, ConcatObjects(charVal,soundExtension))));
			if (FileExists(text)) {
				soundQueue.Enqueue(text);
			}
		}
		SignalEvent(playSignal);
	}
}

public void PlaySoundTest(string str,int type,int speed) {
	string text = null;
	
	// Type and speed come from the arguments rather than global settings, and the speech path
	// ignores str.
	if (type != 0) {
		SetSpeechRate(speech, speed);
		SpeakTest(speech);
		return;
	}
	text = ((string)(CombinePath(soundDirectory, ConcatStrings(str,soundExtension))));
	if (FileExists(text)) {
		soundQueue.Enqueue(text);
		SignalEvent(playSignal);
		return;
	}
}
/// <summary>
/// 停止播放
/// </summary>
public void StopPlay() {
	try {
		stopRequested = true;
		// Wakes a waiting worker so it can see the flag and leave its loop.
		SignalEvent(playSignal);
		try {
			// A failing abort is ignored so the field is still cleared.
			AbortThread(playThread);
		} catch {
		}
		playThread = null;
	} catch(Exception ex) {
		LogWarning(GetResourceString(6), ex);
	}
}

public SoundHelper() {
	speech = new SoundSpeech();
	soundExtension = ((string)(GetResourceString(40)));
	soundDirectory = ((string)(CombinePath(GetAppStartPath(),GetResourceString(52))));
	playSignal = new System.Threading.ManualResetEvent(true);
	soundQueue = new System.Collections.Concurrent.ConcurrentQueue<string>();
}

internal static void SetThreadBackground(object o, bool x) {
	((System.Threading.Thread)(o)).IsBackground = x;
}

internal static void StartThread(object o) {
	((System.Threading.Thread)(o)).Start();
}

internal static int GetSoundType() {
	return GlobalParams.GlobalStatic.SoundType;
}

internal static object ConcatStrings(object o, object x) {
	return ((string)(o)) + ((string)(x));
}

internal static object CombinePath(object o, object x) {
	return System.IO.Path.Combine((string)(o), (string)(x));
}

internal static bool FileExists(object o) {
	return System.IO.File.Exists((string)(o));
}

internal static bool SignalEvent(object o) {
	return ((System.Threading.EventWaitHandle)(o)).Set();
}

internal static int GetSoundSpeed() {
	return GlobalParams.GlobalStatic.SoundSpeed;
}

internal static void SetSpeechRate(object o, int value) {
	((SoundSpeech)(o)).Rate = value;
}

internal static void SpeakAsync(object o, object x) {
	((SoundSpeech)(o)).PlayAsync((string)(x));
}

internal static object GetResourceString(int o) {
	return TeltaBex.SoundStrings.GetString(o);
}

internal static object StringToChars(object o) {
	return ((string)(o)).ToCharArray();
}

internal static object ConcatObjects(object o, object x) {
	return string.Concat(o, x);
}

internal static void SpeakTest(object o) {
	((SoundSpeech)(o)).PlayAsyncTest();
}

internal static void AbortThread(object o) {
	((System.Threading.Thread)(o)).Abort();
}

internal static void LogWarning(object o, object x) {
	LogFileHelper.LoggerManagerHelp.AddWarn((string)(o), (System.Exception)(x));
}

internal static object GetAppStartPath() {
	return GlobalParams.GlobalStatic.AppStartPath;
}

private sealed class PlayWorker
{
	 
	public System.Media.SoundPlayer player;
	 
	public SoundHelper owner;
	 

public void PlayLoop() {
	while (true) {
		try {
			// Waits only when nothing is queued; resetting after waking lets the next empty check
			// block again until a caller signals.
			if (IsQueueEmpty(owner.soundQueue)) {
				WaitForSignal(owner.playSignal);
				ResetSignal(owner.playSignal);
			}
			// Checked even when items remain queued, so a stop leaves them unplayed.
			if (owner.stopRequested) {
				break;
			}
			string str = "";
			if (owner.soundQueue.TryDequeue(out str)) {
				SetSoundLocation(player, str);
				// PlaySync blocks, so files play strictly one after another.
				PlaySynchronously(player);
			}
		} catch(Exception ex) {
			// On any failure the error is logged, the player is replaced and the loop continues.
			LogInfo(GetResourceText(510), ex);
			try {
				StopPlayer(player);
				player = new System.Media.SoundPlayer();
			} catch {
			}
		}
	}
}

internal static bool IsQueueEmpty(object o) {
	return ((System.Collections.Concurrent.ConcurrentQueue<string>)(o)).IsEmpty;
}

internal static bool WaitForSignal(object o) {
	return ((System.Threading.WaitHandle)(o)).WaitOne();
}

internal static bool ResetSignal(object o) {
	return ((System.Threading.EventWaitHandle)(o)).Reset();
}

internal static void SetSoundLocation(object o, object x) {
	((System.Media.SoundPlayer)(o)).SoundLocation = (string)(x);
}

internal static void PlaySynchronously(object o) {
	((System.Media.SoundPlayer)(o)).PlaySync();
}

internal static object GetResourceText(int o) {
	return TeltaBex.SoundStrings.GetString(o);
}

internal static void LogInfo(object o, object x) {
	LogFileHelper.LoggerManagerHelp.AddInfo((string)(o), (System.Exception)(x));
}

internal static void StopPlayer(object o) {
	((System.Media.SoundPlayer)(o)).Stop();
}

}
}
}
