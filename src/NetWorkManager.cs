/*
 * Queues server requests and posts them as form data, one batch at a time, from a coroutine run on
 * the game manager. CreateNetNode and AddNetNodeToList put nodes in the pending list, and
 * BeginNetNodeList takes the whole list and posts its nodes in order, each waiting for the
 * previous reply. Each reply is stored on its node as text and parsed JSON, then handed first to
 * the added receivers and then to every registered control, with a state that marks the last node
 * of the batch. CheckNetDataException lets a receiver reject a failed or error reply, and a
 * counter keeps a loading cover up while any covered batch runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The server request queue. Created nodes wait in the pending list; BeginNetNodeList posts the
/// pending nodes one after another, and every reply goes to the receivers added with
/// AddNetMessageReceiveEvent and to the registered controls.
/// </summary>
public class NetWorkManager : IDisposable, ManagerInterface
{
	public string ServerPath;
	public string PVZ_Cookie;

	/// <summary>
	/// Holds only the nodes queued since the last BeginNetNodeList; creating a node already queues
	/// it.
	/// </summary>
	private List<NetRequestNode> netNodeList = new List<NetRequestNode>();
	private netMessageHandle netMessageReceiveEvent;
	private bool isFullScreenLoading = false;
	/// <summary>
	/// Node lists still being posted with the loading cover.
	/// </summary>
	private int loadingListCount = 0;
	private GameObject loadingCover;

	public void Initialize()
	{
		ServerPath = GameManager.GetInstance().GameSettingManager.ServerPath;
		PVZ_Cookie = GameManager.GetInstance().GameSettingManager.Cookie;
		netNodeList.Clear();
	}

	public void Dispose()
	{
		netNodeList.Clear();
		netMessageReceiveEvent = null;
	}

	public NetRequestNode CreateNetNode(string description, int id, string url, Hashtable postData)
	{
		return CreateNetNode(null, description, id, url, postData);
	}

	public NetRequestNode CreateNetNode(ControlBase owner, string description, int id, string url, Hashtable postData)
	{
		NetRequestNode node = new NetRequestNode(owner, description, id, url, postData);
		netNodeList.Add(node);
		return node;
	}

	public void AddNetNodeToList(NetRequestNode node)
	{
		// Because CreateNetNode has already queued the node, adding that same node again leaves
		// the list unchanged.
		if (!netNodeList.Contains(node))
		{
			netNodeList.Add(node);
		}
	}

	public void CleanNetNodeList()
	{
		netNodeList.Clear();
	}

	public void SetFullScreentLoading(bool show)
	{
		isFullScreenLoading = show;
	}

	public void BeginNetNodeList()
	{
		// The list is copied and cleared before posting, so nodes created while replies are
		// handled go into the next batch, not this one.
		List<NetRequestNode> nodes = new List<NetRequestNode>(netNodeList);
		netNodeList.Clear();
		if (nodes.Count > 0)
		{
			// The cover flag is read once here, so calling SetFullScreentLoading later does not
			// change a batch that is already running.
			GameManager.GetInstance().StartCoroutine(PostNetNodeList(nodes, isFullScreenLoading));
		}
	}

	public void AddNetMessageReceiveEvent(netMessageHandle handle)
	{
		netMessageReceiveEvent += handle;
	}

	public void RemoveNetMessageReceiveEvent(netMessageHandle handle)
	{
		netMessageReceiveEvent -= handle;
	}

	/// <summary>
	/// False, after showing the reason in a banner, when the request failed or the server answered
	/// with its error.
	/// </summary>
	public bool CheckNetDataException(NetRequestNode node)
	{
		string message = null;
		if (node.error != null)
		{
			message = node.error;
		}
		else if (node.JsonData == null)
		{
			message = "Bad reply: " + node.FormatResultText;
		}
		else if (node.JsonData.ContainsKey("error") && node.JsonData["error"].Number != 0)
		{
			message = node.JsonData.ContainsKey("msg") ? node.JsonData["msg"].Str : node.FormatResultText;
		}
		if (message != null)
		{
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(message);
			return false;
		}
		return true;
	}

	private IEnumerator PostNetNodeList(List<NetRequestNode> nodes, bool showLoading)
	{
		if (showLoading)
		{
			// A counter rather than a flag lets overlapping batches share one cover: two batches
			// take it 1, 2, 1, 0, and the cover hides only at 0.
			loadingListCount++;
			UpdateLoadingCover();
		}
		for (int i = 0; i < nodes.Count; i++)
		{
			NetRequestNode node = nodes[i];
			WWWForm form = new WWWForm();
			if (node.postData != null)
			{
				foreach (DictionaryEntry field in node.postData)
				{
					form.AddField(field.Key.ToString(), field.Value == null ? string.Empty : field.Value.ToString());
				}
			}
			WWW www = new WWW(node.url, form);
			yield return www;

			// With three nodes the states are loadingOver, loadingOver, AllOver, following the
			// node's place in the batch.
			net_state state = i == nodes.Count - 1 ? net_state.AllOver : net_state.loadingOver;
			if (www.error != null)
			{
				node.error = www.error;
				Debug.LogError(node.ToString());
				if (node.onLoadRequestError != null)
				{
					node.onLoadRequestError(null);
				}
				GameManager.GetInstance().NGUIManager.CreateErrorBanner(www.error);
				// A failed node is never handed to the receivers or controls; the loop moves
				// straight on to the next node.
				continue;
			}
			node.FormatResultText = www.text;
			node.JsonData = JSONObject.Parse(www.text);
			if (netMessageReceiveEvent != null)
			{
				netMessageReceiveEvent(node, state);
			}
			foreach (ControlBase control in GameManager.GetInstance().GetRegisteredControls())
			{
				control.ReceiveNetMessage(node, state);
			}
		}
		if (showLoading)
		{
			loadingListCount--;
			UpdateLoadingCover();
		}
	}

	/// <summary>
	/// A full-screen cover that swallows taps while a loading list runs.
	/// </summary>
	private void UpdateLoadingCover()
	{
		// The cover window is created once, on the first covered batch, and after that is only
		// shown or hidden.
		if (loadingListCount > 0 && loadingCover == null)
		{
			loadingCover = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("LoadingCover");
		}
		if (loadingCover != null)
		{
			loadingCover.SetActive(loadingListCount > 0);
		}
	}
}
