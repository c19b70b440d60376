/*
 * Singleton holding browser-bridge entry points; every method body here is empty, GetBroswer
 * returns null, and no success or failure callback is invoked.
 */
using System;
using UnityEngine;

public class CustomJsPluginManager : Singleton<CustomJsPluginManager> {

	public CustomJsPluginManager() {}

	public void GetAwsTokenId(string env, string fbTokenId, Action callbackSuccess, Action callbackFailed) {
	}

	public string GetBroswer() {
			return null;
	}

	public void ShowCopyWindow(string message) {
	}

	private void OnCallbackSuccess(string data) {
	}

	private void OnCallbackFail(string data) {
	}
}
