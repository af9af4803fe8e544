// Stand-in for the CAD host's session and configuration: one active model whose master unit the
// host's part can set, and configuration variables read from this machine's environment.
using System;

namespace Bentley.DgnPlatformNET
{
    public enum UnitSystem
    {
        English,
        Metric,
    }

    /// <summary>
    /// A unit of a model: its system and the label shown after values, such as "m".
    /// </summary>
    public class UnitDefinition
    {
        public UnitDefinition(UnitSystem unitSystem, string label)
        {
            UnitSystem = unitSystem;
            Label = label;
        }

        public UnitSystem UnitSystem { get; private set; }

        public string Label { get; private set; }
    }

    public class ModelInfo
    {
        private UnitDefinition m_masterUnit = new UnitDefinition(UnitSystem.Metric, "m");

        public UnitDefinition GetMasterUnit()
        {
            return m_masterUnit;
        }

        /// <summary>
        /// The host's part: sets the unit the model's values are shown in.
        /// </summary>
        public void SetMasterUnit(UnitDefinition masterUnit)
        {
            m_masterUnit = masterUnit;
        }
    }

    public class DgnModel
    {
        private readonly ModelInfo m_modelInfo = new ModelInfo();

        public ModelInfo GetModelInfo()
        {
            return m_modelInfo;
        }
    }

    /// <summary>
    /// Configuration variables, read from this machine's environment.
    /// </summary>
    public static class ConfigurationManager
    {
        /// <summary>
        /// The variable's value, or an empty string when it is not defined.
        /// </summary>
        public static string GetVariable(string name)
        {
            return Environment.GetEnvironmentVariable(name) ?? "";
        }
    }
}

namespace Bentley.MstnPlatformNET
{
    using Bentley.DgnPlatformNET;

    public class Session
    {
        private static readonly Session s_instance = new Session();

        private readonly DgnModel m_activeModel = new DgnModel();

        public static Session Instance
        {
            get { return s_instance; }
        }

        public DgnModel GetActiveDgnModel()
        {
            return m_activeModel;
        }
    }
}
