/*
 * Returns a player to a scene object named as the surface destination, either when a shader global
 * flag is raised locally or when a guest's matching RPC event reaches the host. The update loop
 * refreshes the cached destination twice a second and consumes the flag, while the Harmony prefix
 * passes incoming RPC event messages to HandleGuest, which either consumes them or lets Fusion's
 * handler run.
 */
using System;
using System.Collections.Generic;
using BoneLib;
using HarmonyLib;
using LabFusion.Marrow.Integration;
using LabFusion.Network;
using LabFusion.Player;
using LabFusion.SDK.Extenders;
using LabFusion.Scene;
using LabFusion.Senders;
using MelonLoader;
using UnityEngine;
[assembly: MelonInfo(typeof(BubbleInfinity.HostAddon),"HostAddon","1.0.0",null)]

namespace BubbleInfinity;

public sealed class HostAddon : MelonMod
{
    internal static HostAddon Instance;
    internal static Transform Destination;
    /// <summary>
    /// Time of the last accepted request per sender small ID, used to ignore repeats.
    /// </summary>
    private static readonly Dictionary<byte, float> LastRequest = new();
    private static float _nextLookup;
    public override void OnInitializeMelon()
    {
        Instance=this;
        LoggerInstance.Msg("Surface return: local native RigManager teleport; guests use existing Fusion RPC/PlayerRepTeleport packets. No guest addon required.");
    }
    public override void OnUpdate()
    {
        try {
            // A missing object sets Destination to null, which disables both return paths.
            if(Time.unscaledTime>=_nextLookup){_nextLookup=Time.unscaledTime+.5f; var go=GameObject.Find("BI_Return_To_Surface_Destination");Destination=go?go.transform:null;}
            if(!Destination||Shader.GetGlobalFloat("_BI_ReturnRequested")<.5f)return;
            Shader.SetGlobalFloat("_BI_ReturnRequested",0);
            // A guest in a session clears the flag without teleporting.
            if(!NetworkInfo.HasServer||NetworkInfo.IsHost)TeleportLocal();
        }catch(Exception ex){LoggerInstance.Warning("Return request: "+ex.Message);}
    }
    private static void TeleportLocal()
    {
        if(!Destination||!Player.RigManager)return;
        if(NetworkInfo.HasServer)LocalPlayer.TeleportToPosition(Destination.position,Destination.forward);
        else Player.RigManager.Teleport(Destination.position,Destination.forward,true);
        Instance.LoggerInstance.Msg("Returned local player to surface without scene reload.");
    }
    /// <summary>
    /// True means the message was consumed, so the prefix skips Fusion's handler; false, as for
    /// non-hosts or other RPC events, lets it run.
    /// </summary>
    internal static bool HandleGuest(ReceivedMessage received)
    {
        if(!Destination||!NetworkInfo.IsHost)return false;
        var componentPath=received.ReadData<ComponentPathData>();
        if(!componentPath.TryGetComponent<RPCEvent,RPCEventExtender>(RPCEvent.HashTable,out var evt)||!evt||evt.gameObject.name!="BI_Return_Request")return false;
        // Requests with no sender, from players outside the current level, or within 0.75 s of the
        // last one are consumed but ignored; requests at 10.0 s and 10.5 s teleport once.
        if(!received.Sender.HasValue)return true;
        byte id=received.Sender.Value; var pid=PlayerIDManager.GetPlayerID(id);
        if(pid==null||!NetworkSceneManager.InCurrentLevel(pid))return true;
        if(LastRequest.TryGetValue(id,out float prev)&&Time.unscaledTime-prev<.75f)return true;
        LastRequest[id]=Time.unscaledTime;
        if(id==PlayerIDManager.LocalSmallID)TeleportLocal();
        else PlayerSender.SendPlayerTeleport(id,Destination.position);
        Instance.LoggerInstance.Msg("Sent standard Fusion surface teleport to player "+id+" (guest addon not required).");
        return true;
    }
}
[HarmonyPatch(typeof(RPCEventMessage),"OnHandleMessage")]
internal static class ReturnRequestPatch
{
    static bool Prefix(ReceivedMessage received)
    {
        // If an exception is thrown, the original handler still runs.
        try { return !HostAddon.HandleGuest(received);}
        catch(Exception ex){ HostAddon.Instance?.LoggerInstance.Warning("Guest return request: "+ex.Message);return true;}
    }
}
