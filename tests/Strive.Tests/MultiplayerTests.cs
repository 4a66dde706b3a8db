/*
 * Drives the shop's LAN and internet multiplayer menus through scripted commands and checks the
 * resulting UI text, player name, master-server settings and network state. HostLan and
 * Announcement work as a pair. HostLan points the LAN broadcaster at a loopback socket the test
 * owns and starts hosting. Announcement then reads one datagram from that socket. Each LAN hosting
 * test therefore opens its own listener, passes it to both helpers, and disposes it when the test
 * ends.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

public class MultiplayerTests
{
    /// <summary>
    /// Path prefixes for the LAN and internet naming submenus under the shop object; test paths are
    /// built by appending child names to them.
    /// </summary>
    const string Lan = "UIShop/m_SM_LanNaming/";
    const string Wan = "UIShop/m_SM_Naming/";

    /// <summary>
    /// Hosting only broadcasts to the port set here, so the listener must already be bound; binding
    /// to port 0 in the callers gives a free ephemeral port, which this line copies. The sequence
    /// sets the name "Bob", opens the LAN menu, forces the start button into the Done state, then
    /// presses it to host.
    /// </summary>
    static UIShop HostLan(UdpClient listener)
    {
        LANBroadcastService.m_broadcastPort = ((IPEndPoint)listener.Client.LocalEndPoint).Port;
        UIShop shop = Game.ToShop();
        DataCache.CurrentPlayerInfo.SetPlayerName("Bob");
        Game.Run("send UIShop PressLanButton", "send UIShop ChangeStartButtonState MULIT_DONE", "send UIShop PressStartButton");
        return shop;
    }

    /// <summary>
    /// The two-second receive timeout makes a missing announcement fail the test with a socket
    /// exception instead of blocking forever. The datagram is decoded as ASCII so it can be
    /// compared with the announce message text.
    /// </summary>
    static string Announcement(UdpClient listener)
    {
        IPEndPoint from = null;
        listener.Client.ReceiveTimeout = 2000;
        return Encoding.ASCII.GetString(listener.Receive(ref from));
    }

    [Fact]
    public void LanSetUpShowsTheNameDifficultyAndLockAndKeepsTypedLettersAndDigits()
    {
        UIShop shop = Game.ToShop();
        // The room password is global state, so it is cleared in the finally block even if opening
        // the menu throws, keeping it from leaking into other tests.
        Global.RoomPassword = "secret";
        try
        {
            Game.Run("send UIShop PressLanButton", "send UIShop ChangeMultiDiffTo2");
        }
        finally
        {
            Global.RoomPassword = string.Empty;
        }
        // With no name set, the LAN menu gives the player a default of "Player" followed by
        // digits, and shows it in the name bar.
        Assert.Matches("^Player[0-9]+$", DataCache.CurrentPlayerInfo.GetPlayerName());
        Assert.Equal(DataCache.CurrentPlayerInfo.GetPlayerName(), Game.Text(Lan + "NameBar"));
        Assert.Equal("Name:", Game.Text(Lan + "NameBar/Text_Title"));
        Assert.Equal("Search", Game.Text(Lan + "Button_Search/Text"));
        // ChangeMultiDiffTo2 selects the second difficulty button, labelled Normal, and clears the
        // third. The lock toggle is on because a room password was set while the menu opened.
        Assert.Equal("Normal", Game.Text(Lan + "Buttons/Text_Difficulty"));
        Assert.True(Game.Get<UIRadioBtn>(Lan + "Buttons/Button2").Value);
        Assert.False(Game.Get<UIRadioBtn>(Lan + "Buttons/Button3").Value);
        Assert.True(Game.Get<UIRadioBtn>(Lan + "Lock").Value);

        UITextField field = shop.m_SM_LanNaming.transform.FindChild("NameBar").GetComponent<UITextField>();
        // Typing "Bob_1!" keeps only letters and digits, so both the field and the stored player
        // name become "Bob1"; the shop object's own name stays unchanged.
        field.Type("Bob_1!");
        Assert.Equal("Bob1", field.Text);
        Assert.Equal("Bob1", DataCache.CurrentPlayerInfo.GetPlayerName());
        Assert.Equal("UIShop", shop.name);
        // An empty entry is not accepted: the field and the stored name fall back to the last
        // accepted input.
        field.Type("");
        Assert.Equal(shop.m_lastInputName, field.Text);
        Assert.Equal(shop.m_lastInputName, DataCache.CurrentPlayerInfo.GetPlayerName());

        shop.gameObject.SendMessage("HideSubmenuLanNameing");
        Assert.False(shop.m_SM_LanNaming.active);
    }

    [Fact]
    public void InternetSetUpListsTheServersAndPointsTheMasterServerAtTheChosenOne()
    {
        UIShop shop = Game.ToShop();
        // Each server entry has six pipe-separated fields. As the assertions below show, the first
        // is the list label and the second picks the signal icon (0 shows Perfect, 2 shows Bad).
        // The third and fourth become the master server address and port, and the last two the NAT
        // facilitator address and port.
        Global.ServerInfoList.Add("Home|0|127.0.0.1|23466|127.0.0.1|50005");
        Global.ServerInfoList.Add("Far|2|127.0.0.2|23467|127.0.0.2|50006");
        Game.Run("send UIShop PressWanButton");
        UIScrollList list = Game.Get<UIScrollList>(Wan + "ScrollList");
        Assert.Equal(2, list.Count);
        Assert.Equal("Far", list.GetItem(1).transform.FindChild("Text").GetComponent<SpriteText>().Text);
        Assert.False(list.GetItem(0).transform.FindChild("CheckMark").GetComponent<PackedSprite>().IsHidden());
        Assert.False(list.GetItem(0).transform.FindChild("Signal/Perfect").GetComponent<PackedSprite>().IsHidden());
        Assert.False(list.GetItem(1).transform.FindChild("Signal/Bad").GetComponent<PackedSprite>().IsHidden());
        // Opening the list checks the first entry and points the master server at it, so the port
        // is Home's 23466.
        Assert.Equal(23466, MasterServer.port);

        // The trailing 1 selects the second list item: its check mark appears, the first one's is
        // hidden, and all four connection settings switch to the Far entry's fields.
        Game.Run("send UIShop ChangeMasterServer Far|2|127.0.0.2|23467|127.0.0.2|50006 1");
        Assert.True(list.GetItem(0).transform.FindChild("CheckMark").GetComponent<PackedSprite>().IsHidden());
        Assert.False(list.GetItem(1).transform.FindChild("CheckMark").GetComponent<PackedSprite>().IsHidden());
        Assert.Equal("127.0.0.2", MasterServer.ipAddress);
        Assert.Equal(23467, MasterServer.port);
        Assert.Equal("127.0.0.2", Network.natFacilitatorIP);
        Assert.Equal(50006, Network.natFacilitatorPort);

        Game.Run("send UIShop HideSubmenuNameing");
        Assert.False(shop.m_SM_Naming.active);
    }

    [Fact]
    public void AnEmptyServerListGetsThisMachinesServer()
    {
        Game.ToShop();
        Game.Run("send UIShop PressWanButton");
        // With no configured servers, opening the internet menu adds one entry named Server1 built
        // from the global master and facilitator settings, with signal field 0.
        Assert.Equal(new[] { "Server1|0|" + Global.MasterServerIp + "|" + Global.MasterServerPort + "|" + Global.FacilitatorServerIp + "|" + Global.FacilitatorServerPort }, Global.ServerInfoList);
        Assert.Equal(Global.MasterServerIp, MasterServer.ipAddress);
    }

    [Fact]
    public void HostingOnTheLanAnnouncesTheRoomAndCancellingStopsIt()
    {
        using (UdpClient listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
        {
            UIShop shop = HostLan(listener);
            Assert.True(Network.isServer);
            // Hosting makes this process a server and broadcasts the announce message. The start
            // button moves to the Cancel state, so a second press (below) stops the server and
            // restores Done with the Host label.
            Assert.Equal(LANBroadcastService.AnnounceMessage, Announcement(listener));
            Assert.Equal(UIShop.StartButtonState.MULIT_CHANCEL, shop.m_StartButtonState);
            Assert.Equal("Cancel", Game.Text("UIShop/startGroupButton/Text"));

            Game.Run("send UIShop PressStartButton");
            Assert.False(Network.isServer);
            Assert.Equal(UIShop.StartButtonState.MULIT_DONE, shop.m_StartButtonState);
            Assert.Equal("Host", Game.Text("UIShop/startGroupButton/Text"));
        }
    }

    [Fact]
    public void HostingOnTheInternetRegistersWithTheMasterServer()
    {
        Game.ToShop();
        DataCache.CurrentPlayerInfo.SetPlayerName("Bob");
        // Same hosting sequence as HostLan but from the internet menu, which registers the game
        // with the master server under the player's name.
        Game.Run("send UIShop PressWanButton", "send UIShop ChangeStartButtonState MULIT_DONE", "send UIShop PressStartButton");
        Assert.True(Network.isServer);
        Assert.Equal("Bob", MasterServer.m_registeredGame);
        // Returning to the main menu disconnects, clears the registration and loads the character
        // scene.
        Game.Run("send UIShop ReturnToMainMenu");
        Assert.False(Network.isServer);
        Assert.Null(MasterServer.m_registeredGame);
        Assert.Equal(Global.CharacterSceneName, Application.loadedLevelName);
    }

    [Fact]
    public void WhenAPlayerJoinsTheHostStartsTheNetworkGame()
    {
        using (UdpClient listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
        {
            UIShop shop = HostLan(listener);
            // The connect command joins a client to the hosted room. That moves the start button
            // to the Start state and shows the remove-player button. Pressing Start then loads the
            // second scene in LAN game mode with maxConnections set to -1.
            Game.Run("connect");
            Assert.Equal(UIShop.StartButtonState.MULIT_START, shop.m_StartButtonState);
            Assert.True(Host.Find("UIShop/m_HostSetPanel/RemovePlayerButton").active);
            Game.Run("send UIShop PressStartButton");
            Assert.Equal("Mulit_Lan", UILoading.GAME_MODE);
            Assert.Equal(-1, Network.maxConnections);
            Assert.Equal(Global.Scene2LevelName, Application.loadedLevelName);
        }
    }

    [Fact]
    public void AClientWaitsForTheHost()
    {
        Game.ToShop();
        // Forcing the Start state without hosting leaves this process a client: pressing Start
        // only shows the waiting message and stays in the shop scene.
        Game.Run("send UIShop ChangeStartButtonState MULIT_START", "send UIShop PressStartButton");
        Assert.Equal("Waiting for the host to start...", Game.Text("UIShop/m_networkMessageMenu/Text"));
        Assert.Equal(Global.ShopSceneName, Application.loadedLevelName);
    }

    [Fact]
    public void RemovingTheJoinedPlayerReopensTheRoom()
    {
        using (UdpClient listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
        {
            UIShop shop = HostLan(listener);
            Game.Run("connect");
            Assert.NotNull(Host.Find("NetworkPlayer1"));
            // Reads the announcement sent when hosting began, so the read at the end can only pass
            // on a new announcement sent after the player is removed.
            Announcement(listener);
            // Removing the joined player drops every connection and destroys its player object. It
            // marks the removal on the shop, returns the button to Done, hides the remove button
            // and broadcasts the room again.
            Game.Run("send UIShop PressRemovePlayerButton");
            Assert.Empty(Network.connections);
            Assert.True(shop.IsServerRemove);
            Assert.Equal(UIShop.StartButtonState.MULIT_DONE, shop.m_StartButtonState);
            Assert.False(Host.Find("UIShop/m_HostSetPanel/RemovePlayerButton").active);
            Assert.Null(Host.Find("NetworkPlayer1"));
            Assert.Equal(LANBroadcastService.AnnounceMessage, Announcement(listener));
        }
    }
}
