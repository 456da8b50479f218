// Stand-ins for MelonLoader, Unity, BoneLib and LabFusion.
using UnityEngine;
using static System.Console;

namespace MelonLoader
{
public class MelonLogger{public void Msg(string text)=>WriteLine(text);public void Warning(string text)=>Msg("Warning: "+text);}
public class MelonBase{public MelonLogger LoggerInstance=new();public virtual void OnInitializeMelon(){}public virtual void OnUpdate(){}}
public class MelonMod:MelonBase{}
public class MelonInfoAttribute:Attribute{public Type Type;public MelonInfoAttribute(Type type,string name,string version,string author)=>Type=type;}
}
namespace UnityEngine
{
/// <summary>
/// Prints the bare components separated by spaces, where Unity's Vector3.ToString wraps them in
/// parentheses, comma separated and rounded.
/// </summary>
public record struct Vector3(float x,float y,float z){public override string ToString()=>$"{x} {y} {z}";}
/// <summary>
/// Only a null check here, whereas Unity's bool conversion is also false for a destroyed object.
/// </summary>
public class Object{public string name;public static implicit operator bool(Object obj)=>obj!=null;}
public class Component:Object{public GameObject gameObject;}
public class MonoBehaviour:Component{}
public class Transform:Component{public Vector3 position,forward;}
public class GameObject:Object{static Dictionary<string,GameObject> Scene=new();public Transform transform;public GameObject(string name){this.name=name;transform=AddComponent<Transform>();Scene[name]=this;}public static GameObject Find(string name)=>Scene.GetValueOrDefault(name);public T AddComponent<T>() where T:Component,new()=>new T{gameObject=this};}
public class Time{public static float unscaledTime;}
public class Shader{static Dictionary<string,float> Globals=new();public static float GetGlobalFloat(string name)=>Globals.GetValueOrDefault(name);public static void SetGlobalFloat(string name,float value)=>Globals[name]=value;}
}
namespace BoneLib
{
/// <summary>
/// Only prints the call; the rig is never moved.
/// </summary>
public class RigManager:MonoBehaviour{public void Teleport(Vector3 position,Vector3 forward,bool zeroVelocity)=>WriteLine($"RigManager.Teleport {position} {forward} {zeroVelocity}");}
public class Player{public static RigManager RigManager;}
}
namespace LabFusion.Network
{
public class NetworkInfo{public static bool HasServer,IsHost;}
public record ReceivedMessage(byte? Sender,object Data){public T ReadData<T>()=>(T)Data;}
public record ComponentPathData(string Path){public bool TryGetComponent<TComponent,TExtender>(Dictionary<string,TComponent> hashTable,out TComponent component)=>hashTable.TryGetValue(Path,out component);}
public class RPCEventMessage{public void OnHandleMessage(ReceivedMessage received)=>WriteLine($"RPCEventMessage.OnHandleMessage {received}");}
}
namespace LabFusion.Marrow.Integration{public class RPCEvent:MonoBehaviour{public static Dictionary<string,RPCEvent> HashTable=new();}}
namespace LabFusion.SDK.Extenders{public class RPCEventExtender{}}
namespace LabFusion.Player
{
public record PlayerID(bool InHostLevel);
public class PlayerIDManager{public static byte LocalSmallID;public static Dictionary<byte,PlayerID> PlayerIDs=new();public static PlayerID GetPlayerID(byte smallId)=>PlayerIDs.GetValueOrDefault(smallId);}
public class LocalPlayer{public static void TeleportToPosition(Vector3 position,Vector3 forward)=>WriteLine($"LocalPlayer.TeleportToPosition {position} {forward}");}
}
namespace LabFusion.Scene{public class NetworkSceneManager{public static bool InCurrentLevel(Player.PlayerID id)=>id.InHostLevel;}}
namespace LabFusion.Senders{public class PlayerSender{public static void SendPlayerTeleport(byte playerId,Vector3 position)=>WriteLine($"PlayerSender.SendPlayerTeleport {playerId} {position}");}}
