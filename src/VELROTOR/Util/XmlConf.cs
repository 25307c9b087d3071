using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using LivetDecoderApp.Views;

namespace VELROTOR.Util
{
    /// <summary>
    /// アプリケーションの設定を %APPDATA%\VELROTOR\&lt;app&gt;\&lt;name&gt;.xml に保存します。
    /// Each entry is an element whose children are its properties, written as text.
    /// </summary>
    public class XmlConf
    {
        private readonly string _FilePath;

        public XmlConf(string appName, string confName)
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "VELROTOR", appName);
            Directory.CreateDirectory(dir);
            _FilePath = Path.Combine(dir, confName + ".xml");
        }

        #region Targets
        /// <summary>
        /// Null when no target is stored.
        /// </summary>
        public List<TargetInfo> GetAllTargets()
        {
            List<TargetInfo> targets = Load<TargetInfo>();
            return targets.Count == 0 ? null : targets;
        }

        /// <summary>
        /// Finds the target whose host name or IP address is the key.
        /// </summary>
        public TargetInfo GetTarget(string key)
        {
            return Load<TargetInfo>().FirstOrDefault(t => t.HostName == key || t.IpAddress == key);
        }

        public void AddTarget(TargetInfo target)
        {
            List<TargetInfo> targets = Load<TargetInfo>();
            targets.Add(target);
            Save(targets);
        }

        /// <summary>
        /// Updates the target with the same host name: IsUse always, the other fields only where
        /// they are given.
        /// </summary>
        public void UpdateTarget(TargetInfo target)
        {
            List<TargetInfo> targets = Load<TargetInfo>();
            TargetInfo stored = targets.FirstOrDefault(t => t.HostName == target.HostName);
            if (stored == null)
                return;
            stored.IsUse = target.IsUse;
            stored.IpAddress = target.IpAddress ?? stored.IpAddress;
            stored.Username = target.Username ?? stored.Username;
            stored.Password = target.Password ?? stored.Password;
            stored.DefaultDrive = target.DefaultDrive ?? stored.DefaultDrive;
            Save(targets);
        }

        public void DeleteTarget(string ipAddress)
        {
            List<TargetInfo> targets = Load<TargetInfo>();
            targets.RemoveAll(t => t.IpAddress == ipAddress);
            Save(targets);
        }
        #endregion

        #region Telop presets
        public List<InterruptPlayback_Preset_Telop> GetAllInterruptPlaybackPresetTelop()
        {
            return Load<InterruptPlayback_Preset_Telop>();
        }

        /// <summary>
        /// Null when no preset has that name.
        /// </summary>
        public InterruptPlayback_Preset_Telop GetInterruptPlaybackPresetTelop(string name)
        {
            return Load<InterruptPlayback_Preset_Telop>().FirstOrDefault(p => p.Name == name);
        }

        public void AddInterruptPlaybackPresetTelop(InterruptPlayback_Preset_Telop preset)
        {
            List<InterruptPlayback_Preset_Telop> presets = Load<InterruptPlayback_Preset_Telop>();
            presets.Add(preset);
            Save(presets);
        }

        /// <summary>
        /// Replaces the preset with the same name.
        /// </summary>
        public void UpdateInterruptPlaybackPresetTelop(InterruptPlayback_Preset_Telop preset)
        {
            List<InterruptPlayback_Preset_Telop> presets = Load<InterruptPlayback_Preset_Telop>();
            int index = presets.FindIndex(p => p.Name == preset.Name);
            if (index < 0)
                return;
            presets[index] = preset;
            Save(presets);
        }
        #endregion

        /// <summary>
        /// Reads every entry; each value is converted from text by its property type's converter.
        /// </summary>
        private List<T> Load<T>() where T : new()
        {
            var entries = new List<T>();
            if (!File.Exists(_FilePath))
                return entries;

            foreach (XElement element in XDocument.Load(_FilePath).Root.Elements(typeof(T).Name))
            {
                var entry = new T();
                foreach (XElement field in element.Elements())
                {
                    PropertyInfo property = typeof(T).GetProperty(field.Name.LocalName);
                    if (property != null)
                        property.SetValue(entry, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(field.Value));
                }
                entries.Add(entry);
            }
            return entries;
        }

        /// <summary>
        /// Writes every entry over the file. Null values are left out.
        /// </summary>
        private void Save<T>(List<T> entries)
        {
            var root = new XElement("XmlConf");
            foreach (T entry in entries)
            {
                var element = new XElement(typeof(T).Name);
                foreach (PropertyInfo property in typeof(T).GetProperties())
                {
                    object value = property.GetValue(entry);
                    if (value != null)
                        element.Add(new XElement(property.Name, TypeDescriptor.GetConverter(property.PropertyType).ConvertToInvariantString(value)));
                }
                root.Add(element);
            }
            root.Save(_FilePath);
        }
    }
}
