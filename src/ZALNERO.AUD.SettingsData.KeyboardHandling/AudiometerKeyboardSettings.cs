/*
 * Holds, per audiometer test type, a map from keyboard keys to ordered lists of Command objects,
 * and saves it to and loads it from XML. Load either rebuilds the map from a saved
 * "AudiometerKeyboardSettings" element or, when that element is absent, fills it with fixed
 * defaults chosen by the test type. AddCommand and RemoveCommand edit the map, raise
 * SettingsChanged, and then call any observers registered for that one key. Each command held in
 * the map is also subscribed, so changes to its iterators raise SettingsChanged. Clone copies the
 * map by saving it to a scratch XML element and loading that back.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ZALNERO.AUD.AUDCommon.Enums;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.AUD.SettingsData.KeyboardHandling
{
    /// <summary>
    /// The constructor only stores the test type, so the map stays empty until Load or AddCommand
    /// fills it.
    /// </summary>
    public class AudiometerKeyboardSettings : ICloneable
    {

        /// <summary>
        /// Only SetupDefault reads this. Changing it through TestType does not rebuild the map; it
        /// only affects the defaults chosen by the next Load that finds no saved element.
        /// </summary>
        private TestType testType;

        /// <summary>
        /// Each key owns an ordered list of commands, and the same command may appear more than
        /// once because lists allow duplicates. A key can stay in the map with an empty list after
        /// its last command is removed, and Save still writes such keys.
        /// </summary>
        private readonly Dictionary<Key, IList<Command>> keyMap = new Dictionary<Key, IList<Command>>();

        /// <summary>
        /// Per-key callbacks that run after AddCommand or RemoveCommand changes that key's list.
        /// This map is not saved, not cleared by Load and not copied by Clone, so observers survive
        /// reloads of the same instance.
        /// </summary>
        private readonly Dictionary<Key, IList<CommandListChangedDelegate>> observers = new Dictionary<Key, IList<CommandListChangedDelegate>>();

        public AudiometerKeyboardSettings(TestType testType)
        {
            this.testType = testType;
        }

        /// <summary>
        /// Setting this alone leaves the current key map untouched.
        /// </summary>
        public TestType TestType
        { get { return this.testType; } set { this.testType = value; } }

        /// <summary>
        /// Replaces the whole key map from the XML under root. Neither SettingsChanged nor any key
        /// observer is raised here, so listeners must read the commands again after loading.
        /// </summary>
        public void Load(XmlElement root)
        {
            // Clearing first lets SetupDefault and the loop below use Dictionary.Add without a
            // duplicate-key exception on a second Load.
            this.keyMap.Clear();

            XmlElement keyboardSettingsNode = XmlHelper.SelectSingleNode(root, "AudiometerKeyboardSettings");
            // Only a missing settings element falls back to defaults. A saved element with no Key
            // children loads as an empty map, so a user who removed everything does not get the
            // defaults back.
            if (keyboardSettingsNode == null)
            {
                this.SetupDefault();
                // The default commands are not created by the loop below, so they need the same
                // iterator subscriptions here for their changes to raise SettingsChanged.
                foreach (IList<Command> defaultCommands in this.keyMap.Values)
                {
                    foreach (Command defaultCommand in defaultCommands)
                    {
                        defaultCommand.IteratorAdded += this.CommandIteratorChanged;
                        defaultCommand.IteratorRemoved += this.CommandIteratorChanged;
                    }
                }
                return;
            }
            // If no Key node list is returned, the map stays empty after the clear above.
            XmlNodeList nodeKeyList = XmlHelper.SelectNodes(keyboardSettingsNode, "Key");
            if (nodeKeyList == null)
                return;
            foreach (XmlElement nodeKey in nodeKeyList)
            {
                // The name attribute holds the text that Save wrote from Key.ToString(). A name
                // that is not a Key member makes Enum.Parse throw, and Load stops with the map
                // partly filled.
                Key key = (Key)Enum.Parse(typeof(Key), nodeKey.GetAttribute("name"));
                // Two Key elements with the same name make Add throw, so each key must appear only
                // once in the saved XML.
                this.keyMap.Add(key, new List<Command>());
                foreach (XmlElement nodeCommand in XmlHelper.SelectNodes(nodeKey, "Command"))
                {
                    // Command parses each Command element itself, and the order in the XML becomes
                    // the order in the key's list.
                    Command command = new Command(nodeCommand);
                    this.keyMap[key].Add(command);
                    // Subscribing ties the command's iterator edits to SettingsChanged;
                    // RemoveCommand detaches the same two handlers.
                    command.IteratorAdded += this.CommandIteratorChanged;
                    command.IteratorRemoved += this.CommandIteratorChanged;
                }
            }
        }

        /// <summary>
        /// Expects an empty map, which is how Load leaves it, because every Add here throws on a
        /// key already present. The arrow keys are set for every test type, the first switch adds
        /// Delete and End, and the second adds function keys, so the two switches never add the
        /// same key.
        /// </summary>
        private void SetupDefault()
        {
            // These three bindings apply whatever the test type. That includes types that match no
            // case below, which end up with only these three keys.
            this.keyMap.Add(Key.LeftArrow, new List<Command> {new Command(CommandIds.ANS_DecreaseHl)});
            this.keyMap.Add(Key.RightArrow, new List<Command> {new Command(CommandIds.ANS_IncreaseHl)});
            this.keyMap.Add(Key.DownArrow, new List<Command> {new Command(CommandIds.ANS_ChangeChanel)});

            // PureToneAudiometry, HighFrequencyAudiometry and ToneDecayTest have no case here, so
            // they get no Delete or End binding.
            switch (this.testType)
            {
                // The three listed types share identical Delete and End bindings through case
                // fall-through.
                case TestType.StenguerTest:
                case TestType.HightFrequencyStenguerTest:
                case TestType.BekesyTest:
                    this.keyMap.Add(Key.Delete, new List<Command> {new Command(CommandIds.ANS_Disperse)});
                    this.keyMap.Add(Key.End, new List<Command> {new Command(CommandIds.ANS_Interval)});
                    break;
                case TestType.SisiTest:
                    this.keyMap.Add(Key.End, new List<Command> {new Command(CommandIds.ANS_IncreaseSisiHl)});
                    this.keyMap.Add(Key.Delete, new List<Command> {new Command(CommandIds.ANS_DecreaseSisiHl)});
                    break;
                // For this type, End and Delete each hold a single Command built with a list of
                // CommandIds, kept in the order given.
                case TestType.TwoToneTest:
                    this.keyMap.Add(Key.End, new List<Command>
                    {
                        new Command(CommandIds.ANS_TwoToneControls,
                            new List<CommandIds>
                            {
                                CommandIds.ANS_TwoTone_Controls_increase_LowerHl_Level,
                                CommandIds.ANS_TwoTone_Controls_increase_UpperHl_Level,
                                CommandIds.ANS_TwoTone_Controls_decrease_LowerHl_Level,
                                CommandIds.ANS_TwoTone_Controls_decrease_UpperHl_Level,
                                CommandIds.ANS_TwoTone_Controls_toggle_LinkHl_Button,
                            })
                    });
                    this.keyMap.Add(Key.Delete,new List<Command>
                    {
                        new Command(CommandIds.ANS_TwoToneFastVariations,
                            new List<CommandIds>
                            {
                                CommandIds.ANS_TwoTone_Jog_decrease_UpperHl_Level,
                                CommandIds.ANS_TwoTone_Jog_decrease_LowerHl_Level,
                                CommandIds.ANS_TwoTone_Jog_increase_UpperHl_Level,
                                CommandIds.ANS_TwoTone_Jog_increase_LowerHl_Level,
                                CommandIds.ANS_TwoTone_Jog_toggle_LinkHl_Button,
                            })
                    });
                    break;
                case TestType.WineTest:
                    this.keyMap.Add(Key.Delete, new List<Command> { new Command(CommandIds.ANS_IncreaseTestTone) });
                    this.keyMap.Add(Key.End, new List<Command> { new Command(CommandIds.ANS_DecreaseTestTone) });
                    break;
            }

            // Chooses the function-key bindings. Which of F1 to F4 are set differs per type, and a
            // key left unset has no entry, so GetCommands returns an empty list for it.
            switch (this.testType)
            {
                case TestType.StenguerTest:
                    this.keyMap.Add(Key.F1, new List<Command>
                    {
                        new Command(CommandIds.ANS_AirConduction, new List<CommandIds>
                        {
                            CommandIds.ANS_AirConductionOn,
                            CommandIds.ANS_AirConductionOff,
                            CommandIds.ANS_AirConductionMaskingOn,
                            CommandIds.ANS_AirConductionMaskingOff,
                            CommandIds.ANS_AirConductionBinForce,
                            CommandIds.ANS_AirConductionBinAlt,
                            CommandIds.ANS_AirConductionBinDual,
                            CommandIds.ANS_AirConductionTrueBin,
                        })
                    });
                    this.keyMap.Add(Key.F2, new List<Command>
                    {
                        new Command(CommandIds.ANS_FreeField,new List<CommandIds>
                        {
                            CommandIds.ANS_FreeFieldOn,
                            CommandIds.ANS_FreeFieldOff,
                            CommandIds.ANS_FreeFieldMaskingOn,
                            CommandIds.ANS_FreeFieldMaskingOff,
                            CommandIds.ANS_FreeFieldBinForce,
                            CommandIds.ANS_FreeFieldBinAlt,
                            CommandIds.ANS_FreeFieldBinDual,
                            CommandIds.ANS_FreeFieldTrueBin,
                        })
                    });
                    this.keyMap.Add(Key.F3, new List<Command>
                    {
                        new Command(CommandIds.ANS_Stimuli,new List<CommandIds>
                        {
                            CommandIds.ANS_StimuliOn,
                            CommandIds.ANS_StimuliOff,
                            CommandIds.ANS_StimuliToggle,
                            CommandIds.ANS_StimuliOnPulse
                        })
                    });
                    this.keyMap.Add(Key.F4, new List<Command>
                    {
                        new Command(CommandIds.ANS_Masking,new List<CommandIds>
                        {
                            CommandIds.ANS_MaskingOn,
                            CommandIds.ANS_MaskingOff,
                            CommandIds.ANS_MaskingToggle,
                            CommandIds.ANS_NarrowBandOn,
                            CommandIds.ANS_MaskingOnPulse
                        })
                    });
                    break;
                case TestType.SisiTest:
                    this.keyMap.Add(Key.F1, new List<Command>
                    {
                        new Command(CommandIds.ANS_AirConduction, new List<CommandIds>
                        {
                            CommandIds.ANS_AirConductionOn,
                            CommandIds.ANS_AirConductionOff,
                            CommandIds.ANS_AirConductionMaskingOn,
                            CommandIds.ANS_AirConductionMaskingOff,
                            CommandIds.ANS_AirConductionBinForce,
                            CommandIds.ANS_AirConductionBinAlt,
                            CommandIds.ANS_AirConductionBinDual,
                            CommandIds.ANS_AirConductionTrueBin,
                        })
                    });
                    this.keyMap.Add(Key.F2, new List<Command>
                    {
                        new Command(CommandIds.ANS_FreeField,new List<CommandIds>
                        {
                            CommandIds.ANS_FreeFieldOn,
                            CommandIds.ANS_FreeFieldOff,
                            CommandIds.ANS_FreeFieldMaskingOn,
                            CommandIds.ANS_FreeFieldMaskingOff,
                            CommandIds.ANS_FreeFieldBinForce,
                            CommandIds.ANS_FreeFieldBinAlt,
                            CommandIds.ANS_FreeFieldBinDual,
                            CommandIds.ANS_FreeFieldTrueBin,
                        })
                    });
                    this.keyMap.Add(Key.F3, new List<Command>
                    {
                        new Command(CommandIds.ANS_Stimuli,new List<CommandIds>
                        {
                            CommandIds.ANS_StimuliOnPulse,
                            CommandIds.ANS_44Pulsar,
                            CommandIds.ANS_CarrierSweepOn,
                            CommandIds.ANS_StimuliPlusMod,
                            CommandIds.ANS_StimuliMinusMod,
                            CommandIds.ANS_StimuliBurstOn,
                            CommandIds.ANS_IncreaseLevelModVol,
                            CommandIds.ANS_DecreaseLevelModFreq
                        })
                    });
                    this.keyMap.Add(Key.F4, new List<Command>
                    {
                        new Command(CommandIds.ANS_Masking,new List<CommandIds>
                        {
                            CommandIds.ANS_NarrowBandOn,
                            CommandIds.ANS_PlusMod,
                            CommandIds.ANS_MinusMod,
                            CommandIds.ANS_SetupModFreq,
                            CommandIds.ANS_SetupModVol,
                            CommandIds.ANS_BurstOn,
                            CommandIds.ANS_IncreaseLevelModFreq,
                            CommandIds.ANS_DecreaseLevelModVol
                        })
                    });
                    break;
                // Only F1 and F2 are bound for this type, and F3 and F4 stay absent. Together with
                // the first switch, the map ends with seven keys: three arrows, Delete, End, F1
                // and F2.
                case TestType.HightFrequencyStenguerTest:
                    this.keyMap.Add(Key.F1, new List<Command>
                    {
                        new Command(CommandIds.ANS_AirConduction, new List<CommandIds>
                        {
                            CommandIds.ANS_AirConductionOn,
                            CommandIds.ANS_AirConductionBinDual
                        })
                    });
                    this.keyMap.Add(Key.F2, new List<Command>
                    {
                        new Command(CommandIds.ANS_FreeField,new List<CommandIds>
                        {
                            CommandIds.ANS_FreeFieldOff,
                            CommandIds.ANS_FreeFieldBinAlt
                        })
                    });
                    break;
                // F2 is skipped for this type. Traced with the first switch, WineTest yields eight
                // keys: LeftArrow, RightArrow, DownArrow, Delete, End, F1, F3 and F4.
                case TestType.WineTest:
                    this.keyMap.Add(Key.F1, new List<Command>
                    {
                        new Command(CommandIds.ANS_AirConduction, new List<CommandIds>
                        {
                            CommandIds.ANS_AirConductionOn,
                            CommandIds.ANS_AirConductionBinForce,
                            CommandIds.ANS_WineAuxiliar
                        })
                    });
                    this.keyMap.Add(Key.F3, new List<Command>
                    {
                        new Command(CommandIds.ANS_Stimuli,new List<CommandIds>
                        {
                            CommandIds.ANS_44Pulsar,
                            CommandIds.ANS_CarrierSweepOn,
                            CommandIds.ANS_StimuliPlusMod,
                            CommandIds.ANS_StimuliMinusMod,
                            CommandIds.ANS_IncreaseLevelModVol,
                            CommandIds.ANS_DecreaseLevelModFreq
                        })
                    });
                    this.keyMap.Add(Key.F4, new List<Command>
                    {
                        new Command(CommandIds.ANS_Masking,new List<CommandIds>
                        {
                            CommandIds.ANS_PlusMod,
                            CommandIds.ANS_MinusMod,
                            CommandIds.ANS_SetupModFreq,
                            CommandIds.ANS_SetupModVol,
                            CommandIds.ANS_IncreaseLevelModFreq,
                            CommandIds.ANS_DecreaseLevelModVol
                        })
                    });
                    break;
                case TestType.TwoToneTest:
                    this.keyMap.Add(Key.F1, new List<Command>
                    {
                        new Command(CommandIds.ANS_AirConduction,new List<CommandIds>
                        {
                            CommandIds.ANS_AirConductionOn,
                            CommandIds.ANS_AirConductionOff,
                            CommandIds.ANS_AirConductionBinDual,
                            CommandIds.ANS_AirConductionTrueBin
                        })
                    });
                    this.keyMap.Add(Key.F2, new List<Command>
                    {
                        new Command(CommandIds.ANS_FreeField,new List<CommandIds>
                        {
                            CommandIds.ANS_FreeFieldOn,
                            CommandIds.ANS_FreeFieldOff,
                            CommandIds.ANS_FreeFieldBinForce,
                            CommandIds.ANS_FreeFieldBinAlt
                        })
                    });
                    this.keyMap.Add(Key.F3, new List<Command>
                    {
                        new Command(CommandIds.ANS_Stimuli,new List<CommandIds>
                        {
                            CommandIds.ANS_44Pulsar,
                            CommandIds.ANS_CarrierSweepOn,
                            CommandIds.ANS_StimuliPlusMod,
                            CommandIds.ANS_StimuliMinusMod,
                            CommandIds.ANS_IncreaseLevelModVol,
                            CommandIds.ANS_DecreaseLevelModFreq
                        })
                    });
                    this.keyMap.Add(Key.F4, new List<Command>
                    {
                        new Command(CommandIds.ANS_Masking,new List<CommandIds>
                        {
                            CommandIds.ANS_PlusMod,
                            CommandIds.ANS_MinusMod,
                            CommandIds.ANS_SetupModFreq,
                            CommandIds.ANS_SetupModVol,
                            CommandIds.ANS_IncreaseLevelModFreq,
                            CommandIds.ANS_DecreaseLevelModVol
                        })
                    });
                    break;
                // F2 is skipped here. Since the first switch has no ToneDecayTest case, this type
                // ends with six keys: the three arrows plus F1, F3 and F4.
                case TestType.ToneDecayTest:
                    this.keyMap.Add(Key.F1, new List<Command>
                    {
                        new Command(CommandIds.ANS_AirConduction,new List<CommandIds>
                        {
                            CommandIds.ANS_AirConductionOn,
                            CommandIds.ANS_AirConductionOff,
                            CommandIds.ANS_AirConductionAuxiliar
                        })
                    });
                    this.keyMap.Add(Key.F3, new List<Command>
                    {
                        new Command(CommandIds.ANS_Stimuli,new List<CommandIds>
                        {
                            CommandIds.ANS_44Pulsar,
                            CommandIds.ANS_CarrierSweepOn,
                            CommandIds.ANS_StimuliPlusMod,
                            CommandIds.ANS_StimuliMinusMod,
                            CommandIds.ANS_IncreaseLevelModVol,
                            CommandIds.ANS_DecreaseLevelModFreq
                        })
                    });
                    this.keyMap.Add(Key.F4, new List<Command>
                    {
                        new Command(CommandIds.ANS_Masking,new List<CommandIds>
                        {
                            CommandIds.ANS_PlusMod,
                            CommandIds.ANS_MinusMod,
                            CommandIds.ANS_SetupModFreq,
                            CommandIds.ANS_SetupModVol,
                            CommandIds.ANS_IncreaseLevelModFreq,
                            CommandIds.ANS_DecreaseLevelModVol
                        })
                    });
                    break;
                case TestType.BekesyTest:
                    this.keyMap.Add(Key.F1, new List<Command>
                    {
                        new Command(CommandIds.ANS_AirConduction, new List<CommandIds>
                        {
                            CommandIds.ANS_AirConductionOn,
                            CommandIds.ANS_AirConductionOff,
                            CommandIds.ANS_AirConductionBinDual,
                            CommandIds.ANS_AirConductionTrueBin
                        })
                    });
                    this.keyMap.Add(Key.F2, new List<Command>
                    {
                        new Command(CommandIds.ANS_FreeField,new List<CommandIds>
                        {
                            CommandIds.ANS_FreeFieldOn,
                            CommandIds.ANS_FreeFieldOff,
                            CommandIds.ANS_FreeFieldBinForce,
                            CommandIds.ANS_FreeFieldBinAlt,
                            CommandIds.ANS_FreeFieldTrueBin
                        })
                    });
                    this.keyMap.Add(Key.F3, new List<Command>
                    {
                        new Command(CommandIds.ANS_Stimuli,new List<CommandIds>
                        {
                            CommandIds.ANS_StimuliOn,
                            CommandIds.ANS_StimuliOff
                        })
                    });
                    this.keyMap.Add(Key.F4, new List<Command>
                    {
                        new Command(CommandIds.ANS_Masking,new List<CommandIds>
                        {
                            CommandIds.ANS_MaskingToggle,
                            CommandIds.ANS_NarrowBandOn
                        })
                    });
                    break;
                // Both audiometry types get only F1 and F2, giving five keys in all with the
                // arrows.
                case TestType.PureToneAudiometry:
                case TestType.HighFrequencyAudiometry:
                    this.keyMap.Add(Key.F1, new List<Command>
                    {
                        new Command(CommandIds.ANS_AirConduction, new List<CommandIds>
                        {
                            CommandIds.ANS_AirConductionOn,
                            CommandIds.ANS_AirConductionOff,
                            CommandIds.ANS_AirConductionBinForce,
                            CommandIds.ANS_AirConductionBinAlt,
                            CommandIds.ANS_AirConductionBinDual,
                            CommandIds.ANS_AirConductionTrueBin
                        })
                    });
                    this.keyMap.Add(Key.F2, new List<Command>
                    {
                        new Command(CommandIds.ANS_FreeField,new List<CommandIds>
                        {
                            CommandIds.ANS_FreeFieldOn,
                            CommandIds.ANS_FreeFieldOff,
                            CommandIds.ANS_FreeFieldMaskingOn,
                            CommandIds.ANS_FreeFieldMaskingOff,
                            CommandIds.ANS_FreeFieldBinForce,
                            CommandIds.ANS_FreeFieldBinAlt,
                            CommandIds.ANS_FreeFieldTrueBin
                        })
                    });
                    break;
            }
        }

        /// <summary>
        /// Appends a new settings element under root rather than replacing an existing one, so
        /// calling it twice on the same root leaves two elements. The output is the format Load
        /// reads back: one Key element per map entry, in dictionary enumeration order.
        /// </summary>
        public void Save(XmlElement root)
        {
            XmlElement nodeKeyboardSettings = XmlHelper.AddElement(root, "AudiometerKeyboardSettings");
            foreach (KeyValuePair<Key, IList<Command>> keyValuePair in this.keyMap)
            {
                XmlElement nodeKey = XmlHelper.AddElement(nodeKeyboardSettings, "Key");
                // Key.ToString() writes the enum member name, which Load turns back into a Key
                // with Enum.Parse.
                XmlHelper.AddAttribute(nodeKey, "name", keyValuePair.Key.ToString());
                foreach (Command command in keyValuePair.Value)
                {
                    // Each command writes its own child element under the Key node.
                    command.SaveTo(nodeKey);
                }
            }
        }

        /// <summary>
        /// For a known key the map's own list is returned, so a caller that casts and edits it
        /// changes the settings without SettingsChanged or observers firing. An unknown key yields
        /// a fresh empty list that is not stored.
        /// </summary>
        public IEnumerable<Command> GetCommands(Key key)
        {
            if (!this.keyMap.ContainsKey(key))
            {
                return new List<Command>();
            }

            return this.keyMap[key];
        }

        /// <summary>
        /// Adding the same command twice is allowed and puts it in the list twice. Events run in
        /// this order: SettingsChanged, then iterator subscription, then this key's observers in
        /// registration order.
        /// </summary>
        public void AddCommand(Key key, Command command)
        {
            // A key with no entry yet gets a new one-element list. After Load, this is the only
            // way the map gains keys.
            if (this.keyMap.ContainsKey(key))
            {
                this.keyMap[key].Add(command);
            }
            else
            {
                this.keyMap.Add(key, new List<Command>{ command });
            }

            if (this.SettingsChanged != null)
                this.SettingsChanged();
            // A command added twice is subscribed twice, so each of its iterator changes then
            // raises SettingsChanged twice.
            command.IteratorAdded += this.CommandIteratorChanged;
            command.IteratorRemoved += this.CommandIteratorChanged;

            // Observers registered for other keys are not told; only this key's list of callbacks
            // runs.
            if (!this.observers.ContainsKey(key))
                return;
            foreach (CommandListChangedDelegate observer in this.observers[key])
            {
                observer();
            }
        }

        /// <summary>
        /// Ignores which iterator changed and forwards every iterator add or remove as a single
        /// settings change.
        /// </summary>
        private void CommandIteratorChanged(CommandIds iterator)
        {
            if (this.SettingsChanged != null)
                this.SettingsChanged();
        }

        /// <summary>
        /// Nothing happens, and no event fires, when the key or the command is absent.
        /// </summary>
        public void RemoveCommand(Key key, Command command)
        {
            if (!this.keyMap.ContainsKey(key))
                return;
            // Contains and Remove rely on Command's equality. Remove takes out only the first
            // match, so a command added twice needs two calls.
            if (!this.keyMap[key].Contains(command))
                return;
            this.keyMap[key].Remove(command);
            // Detaching stops the removed command from raising SettingsChanged later. Each call
            // removes one pair of handlers, matching one AddCommand.
            command.IteratorAdded -= this.CommandIteratorChanged;
            command.IteratorRemoved -= this.CommandIteratorChanged;
            if (this.SettingsChanged != null)
                this.SettingsChanged();

            // The key stays in the map even if its list is now empty.
            if (!this.observers.ContainsKey(key))
                return;
            foreach (CommandListChangedDelegate observer in this.observers[key])
            {
                observer();
            }
        }

        /// <summary>
        /// Observers are kept per key and may be registered before the key has any commands. A
        /// delegate added twice is called twice per change.
        /// </summary>
        public void AddObserver(Key key, CommandListChangedDelegate commandListChangedDelegate)
        {
            if (!this.observers.ContainsKey(key))
            {
                this.observers.Add(key, new List<CommandListChangedDelegate>());
            }
            this.observers[key].Add(commandListChangedDelegate);
        }

        /// <summary>
        /// Removes one registration of the delegate, and does nothing if it was never added for
        /// this key.
        /// </summary>
        public void RemoveObserver(Key key, CommandListChangedDelegate commandListChangedDelegate)
        {
            if (!this.observers.ContainsKey(key))
                return;
            if (!this.observers[key].Contains(commandListChangedDelegate))
                return;
            this.observers[key].Remove(commandListChangedDelegate);
        }

        /// <summary>
        /// Raised by AddCommand, RemoveCommand and iterator changes of held commands. It is not
        /// raised by Load or by changes to TestType or SelectedKey.
        /// </summary>
        public event SettingsChangedDelegate SettingsChanged;

        /// <summary>
        /// Produces an independent copy by serialising through XML, so the clone holds new Command
        /// objects rather than shared ones. Observers, SettingsChanged subscribers and SelectedKey
        /// are not carried over, so the clone starts with none of them and SelectedKey at the
        /// enum's default value.
        /// </summary>
        public object Clone()
        {
            AudiometerKeyboardSettings clone = new AudiometerKeyboardSettings(this.testType);
            // The scratch document only hosts the element, and nothing is written to disk.
            XmlDocument tmp = new XmlDocument();
            XmlElement tmpElement = tmp.CreateElement("tmp");
            // Save adds the settings element under the scratch root, so the clone's Load finds it
            // and does not fall back to defaults, even when the map is empty.
            this.Save(tmpElement);
            clone.Load(tmpElement);
            return clone;
        }

        /// <summary>
        /// Uses whatever SelectedKey holds. If it was never set, that is the enum's default value,
        /// and the command goes to that key.
        /// </summary>
        public void AddCommandToSelectedKey(Command command)
        {
            this.AddCommand(this.SelectedKey, command);
        }

        /// <summary>
        /// Within this class, only AddCommandToSelectedKey reads this. It is not saved, loaded or
        /// cloned.
        /// </summary>
        public Key SelectedKey
        {
            get; set;
        }


    }
}
