// Builds the older protocol's types for a new player and prints them.
using System;
using Protocol.Share;

// The new player takes its guide, wave, gold and death count from BaseConfig.
var player = new Player
{
    userName = "tester01", nickName = "塔主", guide = BaseConfig.BaseGuide, wave = BaseConfig.WaveNum,
    gold = BaseConfig.Gold, deathNum = BaseConfig.DeathNum,
};
// Points joins six TowerConfig values with commas (level, points, then hp, atk, speed and round
// points); Talents joins four.
var tower = new TowerAttr
{
    Points = $"{TowerConfig.Level},{TowerConfig.Points},{TowerConfig.HpPoints},{TowerConfig.AtkPoints},{TowerConfig.SpeedPoints},{TowerConfig.RoundPoints}",
    Talents = $"{TowerConfig.HpTalent},{TowerConfig.MaxHpTalent},{TowerConfig.AtkTalent},{TowerConfig.MaxAtkTalent}",
    Skills = TowerConfig.TowerSkills,
};
// sunTower holds the same comma-joined string as the tower's Points.
player.sunTower = tower.Points;
// BaseConfig.Status is cast to AccountStatus, so it is formatted as that enum.
Console.WriteLine($"player {player.userName} ({player.nickName}): wave {player.wave}, gold {player.gold}, status {(AccountStatus)BaseConfig.Status}");
Console.WriteLine($"sun tower points {tower.Points}; talents {tower.Talents}; base hp {DataConfig.DataTrHP_BaseNum[0]}");
// One SendBuffer is built from raw bytes, the next from a function name and its arguments.
var raw = new SendBuffer(3, new byte[] { 1, 2 });
var call = new SendBuffer(1, "Login", new object[] { player.userName });
Console.WriteLine($"raw buffer cmd {raw.cmd} (kernel {raw.kernel}); call {call.fun} cmd {call.cmd} (kernel {call.kernel})");
Console.WriteLine($"state {ConnectState.Connected}, net {NetState.InGameHall}");
