/*
 * Hands joysticks to the four Rewired players, picks on-screen button icons for each player from
 * the kind of pad it holds, and keeps player 0's keyboard bindings. Icon maps are written into
 * Locale under "!"-prefixed keys. Bindings travel as "Action=KeyCode" pairs joined by commas and
 * are stored in PlayerFile under KEYBINDS through the CareerData load and save hooks. LateUpdate
 * watches TWK settings and reassigns pads or refreshes icons when they change.
 */
using System.Collections.Generic;
using UnityEngine;
using Rewired;
using System;
using UnityEngine.UI;
using TMPro;

public class ControllerDetector : MonoBehaviour {
    [System.Serializable]
    public struct IconMap {
        public string key;
        public string value;
    }
    public List<IconMap> p1keyboardMap;
    public List<IconMap> p1PSMap;
    public List<IconMap> p1XBoxMap;
    public List<IconMap> p2PSMap;
    public List<IconMap> p2XBoxMap;
    public List<IconMap> p3PSMap;
    public List<IconMap> p3XBoxMap;
    public List<IconMap> p4PSMap;
    public List<IconMap> p4XBoxMap;
    /// <summary>
    /// At 1, player 0 stays on the keyboard and pads start at player 1; -1 forces a reassignment.
    /// </summary>
    static int joysticksStartAt = 0;
    /// <summary>
    /// Holds the last seen TWK.MouseControllerHide; the starting -1 makes the first LateUpdate
    /// refresh the icons.
    /// </summary>
    static int touchController = -1;

    public bool tickToForcePS;
    public bool tickToForceXBox;
    public string[] playstationGUIDs;
    public string[] xboxGUIDs;
    public TMP_SpriteAsset xboxSpriteSheet;
    public TMP_SpriteAsset playstationSpriteSheet;
    public TMP_SpriteAsset mergedSpriteSheet;
    static Dictionary<string, KeyboardKeyCode> keyCodeLookup;
    public static bool forceRefreshLocalisation;

    void SubIn(List<IconMap> maps, string from, string to)
    {
        for (int i = 0; i < maps.Count; ++i)
        {
            // IconMap is a struct, so each entry is copied out, changed and written back.
            IconMap m = maps[i];
            m.key = m.key.Replace(from, to);
            maps[i] = m;
        }
    }

    [ContextMenu("Autofill P234")]
    public void Autofill()
    {
        // Copying the lists copies the structs, so renaming keys from "P1" to P2, P3 or P4 leaves
        // player 1's maps intact.
        p2PSMap = new List<IconMap>(p1PSMap);
        p3PSMap = new List<IconMap>(p1PSMap);
        p4PSMap = new List<IconMap>(p1PSMap);
        p2XBoxMap = new List<IconMap>(p1XBoxMap);
        p3XBoxMap = new List<IconMap>(p1XBoxMap);
        p4XBoxMap = new List<IconMap>(p1XBoxMap);
        SubIn(p2PSMap, "P1", "P2");
        SubIn(p3PSMap, "P1", "P3");
        SubIn(p4PSMap, "P1", "P4");
        SubIn(p2XBoxMap, "P1", "P2");
        SubIn(p3XBoxMap, "P1", "P3");
        SubIn(p4XBoxMap, "P1", "P4");
    }

    string InferControllerType(Player player) {
        bool ps = false;
        bool xb = false;
        bool joy = false;
        // Checks all of a player's controllers, ranking Xbox over PlayStation over a generic
        // joystick; a keyboard plus a listed PlayStation pad gives "PS".
        foreach(var c in player.controllers.Controllers) {
            if(c.type == ControllerType.Joystick)
                joy = true;
            string id = c.hardwareTypeGuid.ToString();

            foreach(var gid in playstationGUIDs) {
                if(gid.CompareTo(id) == 0)
                    ps = true;
            }
            foreach(var gid in xboxGUIDs) {
                if(gid.CompareTo(id) == 0)
                    xb = true;
            }

        }

        if(xb)
            return "XBOX";
        if(ps)
            return "PS";
        if(joy)
            return "JOY";
        return "NONE";
    }

    void RefreshLocalisation() {
        forceRefreshLocalisation = false;
        Player player = ReInput.players.GetPlayer(0);

        // When MouseControllerHide is 0, player 0 shows keyboard icons whatever it holds; a "JOY"
        // result matches no case, so player 0's earlier entries stay.
        string inferred = touchController == 0 ? "NONE" : InferControllerType(player);
        switch(inferred) {
            case "NONE":
                ApplyLocalisation(p1keyboardMap);
                break;
            case "PS":
                ApplyLocalisation(p1PSMap);
                break;
            case "XBOX":
                ApplyLocalisation(p1XBoxMap);
                break;
        }

        player = ReInput.players.GetPlayer(1);
        inferred = InferControllerType(player);
        // Players 2 to 4 also use Xbox icons when they hold no pad; "JOY" again leaves their
        // entries unchanged.
        switch(inferred) {
            case "NONE":
            case "XBOX":
                ApplyLocalisation(p2XBoxMap);
                break;
            case "PS":
                ApplyLocalisation(p2PSMap);
                break;
        }

        player = ReInput.players.GetPlayer(2);
        inferred = InferControllerType(player);
        switch(inferred) {
            case "NONE":
            case "XBOX":
                ApplyLocalisation(p3XBoxMap);
                break;
            case "PS":
                ApplyLocalisation(p3PSMap);
                break;
        }

        player = ReInput.players.GetPlayer(3);
        inferred = InferControllerType(player);
        switch(inferred) {
            case "NONE":
            case "XBOX":
                ApplyLocalisation(p4XBoxMap);
                break;
            case "PS":
                ApplyLocalisation(p4PSMap);
                break;
        }
    }

    void ApplyLocalisation(List<IconMap> map) {
        foreach(var m in map) {
            Locale.Set("!" + m.key, m.value.LocOrNot());
        }
        Locale.ReparseTaggedTexts();
    }

    void Start() {
        TMP_Settings.defaultSpriteAsset = mergedSpriteSheet;
        // The name table is static and filled here, so binding strings can only be applied after
        // this Start has run.
        keyCodeLookup = new Dictionary<string, KeyboardKeyCode>();
        foreach(KeyboardKeyCode code in Enum.GetValues(typeof(KeyboardKeyCode))) {
            keyCodeLookup[code.ToString()] = code;
        }

        ReInput.ControllerConnectedEvent += OnControllerConnected;

        ClearAllJoysticks();
        AssignAllJoysticks();

        CareerData.loadAllCareerData += LoadCareerData;
        CareerData.saveAllCareerData += SaveCareerData;

        // Set after the first assignment so that the first LateUpdate assigns again and refreshes
        // the icons, unless the settings' product is -1.
        joysticksStartAt = -1;

        if(ReInput.players.Players[0].controllers.joystickCount > 0) {
            TWK.MouseControllerHide = 1;
        } else {
            TWK.MouseControllerHide = 0;
        }
    }

    public void LateUpdate() {
        // The product is 1 only when player 1 uses the keyboard in multiplayer; a change clears
        // and reassigns every pad and refreshes the icons.
        int js = TWK.P1KeyboardInput * TWK.InMultiplayerMode;
        bool refresh = forceRefreshLocalisation;
        if(js != joysticksStartAt) {
            ClearAllJoysticks();
            joysticksStartAt = js;
            AssignAllJoysticks();
            refresh = true;
        }

        if(refresh || touchController != TWK.MouseControllerHide) {
            touchController = TWK.MouseControllerHide;
            RefreshLocalisation();
        }
    }
    

    static void ClearAllJoysticks() {
        foreach(var j in ReInput.controllers.Joysticks) {
            foreach(var p in ReInput.players.AllPlayers) {
                if(ReInput.controllers.IsJoystickAssignedToPlayer(j.id, p.id))
                    p.controllers.RemoveController(j);
            }
        }
    }
    /// <summary>
    /// Gives each unassigned joystick to the first open player, in player order.
    /// </summary>
    static void AssignAllJoysticks() {
        foreach(var j in ReInput.controllers.Joysticks) {
            if(!ReInput.controllers.IsJoystickAssigned(j))
                AssignJoystickToNextOpenPlayer(j);
        }
    }

    void OnControllerConnected(ControllerStatusChangedEventArgs args) {
        if(args.controllerType != ControllerType.Joystick)
            return;
        // Pads plugged in later go straight to an open player; keyboard and mouse connections are
        // ignored.
        AssignJoystickToNextOpenPlayer(ReInput.controllers.GetJoystick(args.controllerId));
    }

    static void AssignJoystickToNextOpenPlayer(Joystick j) {
        // Each player gets one joystick, and player 0 is passed over when joysticksStartAt is 1; a
        // pad that finds all four players taken stays unassigned.
        foreach(var p in ReInput.players.Players) {
            if(joysticksStartAt == 1 && p.id == 0)
                continue;
            if(p.controllers.joystickCount <= 0) {
                p.controllers.AddController(j, true);
                break;
            }
        }
    }

    public static KeyboardKeyCode GetKeybind(string actionName) {
        Rewired.Player p = ReInput.players.GetPlayer(0);
        Rewired.Keyboard kbm = p.controllers.Keyboard;
        // Returns the key of the first element in player 0's keyboard map 0 whose action
        // descriptive name matches, or None.
        foreach(var a in p.controllers.maps.GetMap(kbm, 0).AllMaps) {
            if(a.actionDescriptiveName == actionName)
                return a.keyboardKeyCode;
        }
        // Default to none
        return KeyboardKeyCode.None;
    }

    public static void RevertBindings() {
        // Defaults go first, so actions missing from the saved string keep their default keys.
        ApplyBindingString(TWK.DefaultKeybinds);
        if(PlayerFile.HasKey("KEYBINDS"))
            ApplyBindingString(PlayerFile.GetString("KEYBINDS"));
    }

    public static void DefaultBindings() {
        ApplyBindingString(TWK.DefaultKeybinds);
    }

    static void LoadCareerData() {
        RevertBindings();
    }

    static void ApplyBindingString(string keybindString) {
        // Takes the form "Jump=Space,Boost=LeftShift": each entry is split at "=" and needs both
        // parts, and entries whose key name is not a KeyboardKeyCode are skipped.
        string[] keybinds = keybindString.Split(",");
        Rewired.Player p = ReInput.players.GetPlayer(0);
        Rewired.Keyboard kbm = p.controllers.Keyboard;
        var ourMap = p.controllers.maps.GetMap(kbm, 0);
        foreach(var binding in keybinds) {
            string[] values = binding.Split("=");
            KeyboardKeyCode kkc;
            if(keyCodeLookup.TryGetValue(values[1], out kkc)) {
                // The tweak name swaps spaces, "-" and "+", so "Zoom +" becomes Bind_Zoom_Plus,
                // which holds the key's localised label.
                Tweaks.SetString("Bind_" + values[0].Replace(" ", "_").Replace("-", "Minus").Replace("+", "Plus"), LocaliseKeyboardKeyCode(values[1]));
                foreach(var a in ourMap.AllMaps) {
                    // Every element bound to that action takes the key, not only the first.
                    if(a.actionDescriptiveName == values[0])
                        a.keyboardKeyCode = kkc;
                }
            }
        }
    }

    public static string LocaliseKeyboardKeyCode(KeyboardKeyCode kkc) {
        return LocaliseKeyboardKeyCode(kkc.ToString());
    }
    public static string LocaliseKeyboardKeyCode(string kkc) {
        // "LeftShift" looks up [KB_LEFTSHIFT]; without that entry the raw name is returned.
        string key = "[KB_" + kkc.ToUpper().Replace(" ", "_") +"]";
        if(Locale.Exists(key))
            return key.Loc();
        return kkc;
    }

    public static void RebindKey(string actionName, KeyboardKeyCode kkc) {
        Rewired.Player p = ReInput.players.GetPlayer(0);
        Rewired.Keyboard kbm = p.controllers.Keyboard;
        var ourMap = p.controllers.maps.GetMap(kbm, 0);
        // Applies at once and updates the label tweak, but reaches PlayerFile only on the next
        // SaveCareerData.
        foreach(var a in ourMap.AllMaps) {
            if(a.actionDescriptiveName == actionName) {
                a.keyboardKeyCode = kkc;
                Tweaks.SetString("Bind_" + actionName.Replace(" ", "_").Replace("-", "Minus").Replace("+", "Plus"), LocaliseKeyboardKeyCode(kkc));
            }
        }
    }

    void SaveCareerData() {
        string res = "";
        Rewired.Player p = ReInput.players.GetPlayer(0);
        Rewired.Keyboard kbm = p.controllers.Keyboard;
        var ourMap = p.controllers.maps.GetMap(kbm, 0);
        string spacer = "";
        // Writes every element in the format ApplyBindingString reads, so RevertBindings can
        // restore a saved file.
        foreach(var a in ourMap.AllMaps) {
            res += spacer + a.actionDescriptiveName + "=" + a.keyboardKeyCode.ToString();
            spacer = ",";
        }

        PlayerFile.SetString("KEYBINDS", res);
    }

}
