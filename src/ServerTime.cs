/*
 * Estimates PlayFab server time. It logs in if needed, fetches the server time, and records the
 * local realtime clock at that moment; GetTime then extrapolates from both values. Until a fetch
 * succeeds, GetTime returns DateTime.MinValue and starts another login or fetch.
 */
using System;
using PlayFab.ClientModels;
using UnityEngine;

[Singleton("ServerTime", true)]
public class ServerTime : Singleton<ServerTime>
{
	public DateTime currentTimeServer;
	public bool isHasTimeServer;
	/// <summary>
	/// Time.realtimeSinceStartup at the moment currentTimeServer arrived, used as the base for the
	/// extrapolation.
	/// </summary>
	private float timeGetServer;

	public override void Awake()
	{
		base.Awake();
		if (!this.isDestroy)
		{
			// Init runs only when the base Awake left isDestroy unset.
			Singleton<ServerTime>.Instance.Init();
		}
	}

	public void LogginPlayFab()
	{
		if (!PlayfabHelper.isLoggedIn())
		{
			PlayfabHelper.LoginPlayfab(this.CallBackLogin, this.Error);
		}
		else
		{
			PlayfabHelper.GetTime(delegate(DateTime time)
			{
				this.currentTimeServer = time;
				this.timeGetServer = Time.realtimeSinceStartup;
				this.isHasTimeServer = true;
			}, delegate()
			{
				if (!this.isHasTimeServer)
				{
					this.isHasTimeServer = false;
				}
			});
		}
	}

	private void CallBackLogin(LoginResult result)
	{
		PlayfabHelper.GetTime(delegate(DateTime time)
		{
			this.currentTimeServer = time;
			this.timeGetServer = Time.realtimeSinceStartup;
			this.isHasTimeServer = true;
		}, delegate()
		{
			if (!this.isHasTimeServer)
			{
				this.isHasTimeServer = false;
			}
		});
	}

	private void Error(PlayFab.PlayFabError err)
	{
	}

	public DateTime GetTime()
	{
		if (this.isHasTimeServer)
		{
			// Adds the seconds since the server time was fetched to it. For example, a stored
			// 12:00:00 fetched 90 s ago gives 12:01:30.
			return this.currentTimeServer.AddSeconds(Time.realtimeSinceStartup - this.timeGetServer);
		}
		else
		{
			this.LogginPlayFab();
			// Callers should read MinValue as meaning no time is known yet. Each such call sends
			// another request.
			return DateTime.MinValue;
		}
	}
}
