// Stand-in for MelonLoader and the game: loads the mod, then runs a frame after each line read:
// solo|host|guest, dest X Y Z, press, wait SECONDS, join ID [away], rpc ID OBJECT.
#:project ../src/HostAddon.csproj
#:property PublishAot=false
using System.Reflection;
using BoneLib;
using LabFusion.Marrow.Integration;
using LabFusion.Network;
using LabFusion.Player;
using MelonLoader;
using UnityEngine;

var assembly=Assembly.Load("HostAddon");
var mod=(MelonMod)Activator.CreateInstance(assembly.GetCustomAttribute<MelonInfoAttribute>()!.Type)!;
new HarmonyLib.Harmony("HostAddon").PatchAll(assembly);
mod.OnInitializeMelon();
Player.RigManager=new();
for(string? line;(line=Console.ReadLine())!=null;mod.OnUpdate())
{
    var word=line.Split(' ');
    float Number(int index)=>float.Parse(word[index]);
    switch(word[0]){
    case "solo" or "host" or "guest": NetworkInfo.HasServer=word[0]!="solo";NetworkInfo.IsHost=word[0]=="host";break;
    case "dest": new GameObject("BI_Return_To_Surface_Destination").transform.position=new(Number(1),Number(2),Number(3));break;
    case "press": Shader.SetGlobalFloat("_BI_ReturnRequested",1);break;
    case "wait": Time.unscaledTime+=Number(1);break;
    case "join": PlayerIDManager.PlayerIDs[byte.Parse(word[1])]=new(word.Length<3);break;
    case "rpc": RPCEvent.HashTable[word[2]]=new GameObject(word[2]).AddComponent<RPCEvent>();new RPCEventMessage().OnHandleMessage(new(byte.Parse(word[1]),new ComponentPathData(word[2])));break;
    }
}
