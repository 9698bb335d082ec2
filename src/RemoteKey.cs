/*
 * Gathers string keys, each one's text equal to its member name. All of them are constants except
 * RewardID, which is an assignable internal static field.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public static class RemoteKey
{
    public const string Version = "Version";
    public const string BannerID = "BannerID";
    public const string FullID = "FullID";

    public const string UpdateTitle = "UpdateTitle";
    public const string UpdateContent = "UpdateContent";
    public const string IsFake = "IsFake";

    internal static string RewardID = "RewardID";
}
