#define DO_DEBUG //Required for showing debug for release versions, but takes care of conditional problems

using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using Cytera.LaunchPadFramework;
using Cytera.LaunchPadFramework.Utility;

using UnityEngine;

namespace Cytera.LaunchPadFramework
{
    /// <summary>
    /// Basic Logging system, no sense of running in different consoles
    /// as well as being Unity aware
    /// </summary>
    public class Logger : AutoConfigurable
    {
        /// <summary>
        /// The log message event.
        /// </summary>
        public event Action<PriorityFlags, string> LogMessageEvent = (a, b) => { };


        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static Logger Instance
        {
            // The first read creates and configures the logger from the configuration. Later reads
            // return the same object until the setter or a new Logger replaces it.
            get
            {
                if (m_instance == null)
                {
                    Instantiate();
                }
                return m_instance;
            }
            set { m_instance = value; }
        }


        //NOTE: This resides here so when we unit test we can have some control over the loging.
        private int m_suppressLogging;

        private bool m_logAllTypes;
        /// <summary>
        /// Variable for Logger to store PlayerPrefs values for logging types for display in the console. 
        /// <seealso cref="PriorityFlags"/> is an enum meant to determine whether a log message is a Debug, Trace, Info, etc.
        /// </summary>
        private Dictionary<Type, PriorityFlags> m_typesToLogMap = new Dictionary<Type, PriorityFlags>();

        /// <summary>
        /// The M_types not to log map.
        /// </summary>
        private Dictionary<Type, PriorityFlags> m_typesNotToLogMap = new Dictionary<Type, PriorityFlags>();
        
        private bool m_excludeAllTypes;

        private bool m_excludeNullObjects;

        private bool m_writeToDeviceConsole;

        private bool m_writeToUnityConsole;

        private bool m_showObjectAsString;

        /// <summary>
        /// Replaces each type's own flags when the ALL keyword is parsed. It is not combined with
        /// them.
        /// </summary>
        private PriorityFlags m_logAllTypesPriorites = PriorityFlags.ALL;
        /// <summary>
        /// Mask for messages logged with a null object. Its default of ALL lets null-object
        /// messages through at any single priority.
        /// </summary>
        private PriorityFlags m_nullPriorityFlags = PriorityFlags.ALL;

        private bool m_showTimeStamp = true;
        private bool m_showPriorityNames = true;
        private bool m_showObjectName = true;
        /// <summary>
        /// Gives 24-hour time plus a designator, for example "[14:05:33 PM]".
        /// </summary>
        private string m_timeStampFormat = "{0:HH:mm:ss tt}";

        #region Interface


        /// <summary>
        /// See PriorityFlags for hint on log priorities.
        /// </summary>
        [Flags]
        public enum PriorityFlags
        {
            /// <summary>
            /// Values are single bits so they can be combined, for example WARNING | FATAL = 24.
            /// ALL sets every bit.
            /// </summary>
            NONE = 0,
            ALL = -1,
            TRACE = 1,
            DEBUG = 2,
            INFO = 4,
            WARNING = 8,
            FATAL = 16
        }

        #endregion //Interface 


        /// <summary>
        /// Called directly from the IL.
        /// </summary>
        public Logger()
        {
            // Every construction replaces the shared instance. Setting it here, before Configure
            // runs, lets Instance return this object while it is still being configured.
            m_instance = this;
            if (Application.isEditor)
            {
                m_writeToUnityConsole = true;
            }
        }


        public override void Configure(IDictionary<string, object> dictionary)
        {
            // "values" must hold a string-keyed dictionary. Each recognised boolean entry must be
            // a boxed bool, or the cast throws.
            IDictionary<string, object> configValues = dictionary["values"] as IDictionary<string, object>;
            var keys = configValues.Keys;

            foreach (string element in keys)
            {
                if (element == "PrioritiesToLogCSV")
                {
                    // Prefixing "ALL:" turns the CSV into the flags for every type. For example,
                    // "WARNING, FATAL" becomes "ALL:WARNING, FATAL", which parses to 24.
                    ParseTypesToLog("ALL:" + configValues[element]);
                }
                else if (element == "WriteToDeviceConsole")
                {
                    this.m_writeToDeviceConsole = (bool) configValues[element];
                }
                else if (element == "WriteToUnityConsole")
                {
                    this.m_writeToUnityConsole = (bool) configValues[element];
                }
                else if (element == "ShowTimeStamp")
                {
                    this.m_showTimeStamp = (bool) configValues[element];
                }
                else if (element == "ShowPriorityNames")
                {
                    this.m_showPriorityNames = (bool) configValues[element];
                }
                else if (element == "ShowObjectName")
                {
                    this.m_showObjectName = (bool) configValues[element];
                }
                else if (element == "ShowObjectAsString")
                {
                    this.m_showObjectAsString = (bool) configValues[element];                
                }
            }


            // Handlers are attached after the loop so they follow the final settings. Each call
            // adds them again, so a second Configure sends every message out twice.
            if(m_writeToDeviceConsole)
            {
                LogMessageEvent += this.LogToDeviceConsole;
            }
            if (m_writeToUnityConsole)
            {
                LogMessageEvent += LogToUnityConsole;
            }
        }

        #region Static Interface

        /// <summary>
        /// The Debug is for non-Release products
        /// </summary>
        /// <param name="name">Name.</param>
        [Conditional("DO_DEBUG")]
        public static void LogDebug(object objectToLog, string message)
        {
            Instance.LogMessage(objectToLog, PriorityFlags.DEBUG, message);
        }

        /// <summary>
        /// The trace logging.
        /// </summary>
        /// <param name="name">Name.</param>
        [Conditional("DO_TRACE")]
        public static void LogTrace(object objectToLog, string message)
        {
            Instance.LogMessage(objectToLog, PriorityFlags.TRACE, message);
        }

        /// <summary>
        /// The normal logging method.
        /// </summary>
        /// <param name="name">Name.</param>
        public static void LogInfo(object objectToLog, string message)
        {
            Instance.LogMessage(objectToLog, PriorityFlags.INFO, message);
        }

        /// <summary>
        /// The logging tagged as Warnings
        /// </summary>
        /// <param name="name">Name.</param>
        public static void LogWarning(object objectToLog, string message)
        {
            Instance.LogMessage(objectToLog, PriorityFlags.WARNING, message);
        }


        /// <summary>
        /// Fatally, i.e. we are terminating at this point.
        /// </summary>
        /// <param name="name">Name.</param>
        public static void LogFatal(object objectToLog, string message)
        {
            Instance.LogMessage(objectToLog, PriorityFlags.FATAL, message);
        }


        /// <summary>
        /// Generic logging method.
        /// </summary>
        /// <param name="name">Name.</param>
        public static void Log(object objectToLog, PriorityFlags priorities, string message)
        {
            Instance.LogMessage(objectToLog, priorities, message);
        }


        private static void Instantiate()
        {
            var configurator = new Configurator();
            configurator.Init(false);
            // When the "Logger" system is disabled, the logger keeps its constructor defaults. It
            // then writes only to the Unity console, and only in the editor.
            if (configurator.IsSystemEnabled("Logger"))
            {
                IDictionary<string, object> dictionaryForSystem = configurator.GetDictionaryForSystem("Logger");
                m_instance = new Logger();
                m_instance.Configure(dictionaryForSystem);
            }
            else
            {
                m_instance = new Logger();
            }
        }
        #endregion //Static Interface

        /// <summary>
        /// Generates the time stamp.
        /// </summary>
        /// <returns>
        /// A string containing the timestamp
        /// </returns>
        private string GenerateTimeStamp()
        {
            if (this.m_showTimeStamp)
            {                
                StringBuilder stamp = new StringBuilder("[");
                stamp.AppendFormat(this.m_timeStampFormat, DateTime.Now);
                stamp.Append("]");
                return stamp.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Generates the priorities.
        /// </summary>
        /// <returns>
        /// The priorities.
        /// </returns>
        /// <param name='priorities'>
        /// Priorities.
        /// </param>
        private string GeneratePriorities(PriorityFlags priorities)
        {
            if (this.m_showPriorityNames)
            {
                // Combined flags print as their names, for example "[WARNING, FATAL]".
                return "[" + priorities.ToString() + "]";
            }
            return string.Empty;
        }


        /// <summary>
        /// Generates the name of the object.
        /// </summary>
        /// <returns>
        /// The object name.
        /// </returns>
        /// <param name='objectToLog'>
        /// Object to log.
        /// </param>
        private string GenerateObjectName(object objectToLog)
        {
            if (objectToLog != null && this.m_showObjectName)
            {
                // Filtering uses the same label rules. A passed Type stands for itself, and a
                // string label is filtered as System.String.
                if (objectToLog is System.Type)
                {
                    return "[" + objectToLog.ToString() + "]";
                }
                else if (objectToLog is string)
                {
                    return "[" + (objectToLog as string) + "]";
                }
                else
                {
                    return "[" + objectToLog.GetType().ToString() + "]";
                }
            }
            return string.Empty;            
        }

        /// <summary>
        /// Serializes the object to a string.
        /// </summary>
        /// <returns>
        /// The object.
        /// </returns>
        /// <param name='objectToLog'>
        /// Object to log.
        /// </param>
        private string SerializeObject(object objectToLog)
        {
            if (objectToLog != null && this.m_showObjectAsString)
            {
                return objectToLog.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Whether or not we should log a message.
        /// </summary>
        /// <returns>
        /// <c>true</c> if log message; otherwise, <c>false</c>.
        /// </returns>
        /// <param name='name'>
        /// Name.
        /// </param>
        /// <param name='priorities'>
        /// Priorities.
        /// </param>
        public bool ShouldLogMessage(PriorityFlags priorities,  object objectToLog)
        {
            bool shouldLog = false;


            //If no console is configured for output, nothing is logged.
            if (!m_writeToDeviceConsole && !m_writeToUnityConsole)
            {
                return false;
            }

            if (m_excludeAllTypes)
            {
                return false;
            }


            if (objectToLog != null)
            {
                // The lookup is by exact type, so entries for a base class do not cover
                // subclasses.
                Type objectType = objectToLog.GetType();
                //a bit of a hack to deal with LaunchPad.Log being called, which does not have a type, so we pass the type through
                if (objectToLog is Type)
                {
                    objectType = objectToLog as Type;
                }
                PriorityFlags priorityFlags = PriorityFlags.NONE;

                m_typesToLogMap.SafeTryGetValue(objectType, out priorityFlags);
                
                // With ALL configured, the type's own include flags are ignored.
                if(m_logAllTypes)
                {
                   priorityFlags = m_logAllTypesPriorites;
                }

                if ((priorities & priorityFlags) > 0)
                {
                    shouldLog = true;
                }
                
                priorityFlags = PriorityFlags.NONE;
                // Example: Foo:24 and !Foo:16. A FATAL message (16) passes the include test but is
                // then excluded. A WARNING message (8) stays logged.
                m_typesNotToLogMap.SafeTryGetValue(objectType, out priorityFlags);
                if ((priorities & priorityFlags) > 0)
                {
                    shouldLog = false;
                }
            }
            else if (m_logAllTypes ? (priorities & m_logAllTypesPriorites) > 0 : (!m_excludeNullObjects && (priorities & m_nullPriorityFlags) > 0))
            {
                shouldLog = true;
            }
            else if (m_excludeNullObjects && (priorities & m_nullPriorityFlags) > 0)            
            {
                shouldLog = false;
            }

            return shouldLog;
        }

        /// <summary>
        /// Foormats the message for adding to the log.
        /// </summary>
        /// <returns>
        /// The message.
        /// </returns>
        /// <param name='objectToLog'>
        /// Object to log.
        /// </param>
        /// <param name='priorities'>
        /// Priorities.
        /// </param>
        /// <param name='message'>
        /// Message.
        /// </param>
        private string FormatMessage(object objectToLog, PriorityFlags priorities, string message)
        {
            string timeStamp = this.GenerateTimeStamp();

            string prior = this.GeneratePriorities(priorities);

            string name = this.GenerateObjectName(objectToLog);

            string objectSerialization = this.SerializeObject(objectToLog);

            StringBuilder builder = new StringBuilder();
            // With everything enabled this gives "[time][WARNING][Foo] message text". When the
            // object is not serialised, a trailing space remains.
            builder.AppendFormat("{0}{1}{2} {3} {4}", timeStamp, prior, name , message, objectSerialization);
            return builder.ToString();
        }

        /// <summary>
        /// The core logging method for verbose.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="priorities">Priorities.</param>
        /// <param name="message">Message.</param>
        /// <returns></returns>
        private void LogMessage( object objectToLog, PriorityFlags priorities, string message)
        {
            //Check for suppression
            if (m_suppressLogging != 0)
            {
                return;
            }

            if (!ShouldLogMessage(priorities,objectToLog))
            {
                return;
            }
            string formattedMessage = this.FormatMessage(objectToLog, priorities, message);
            // The event starts with an empty handler, so invoking it never needs a null check.
            this.LogMessageEvent(priorities, formattedMessage);
        }


        /// <summary>
        /// The actual logging function.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="priorities">Priorities.</param>
        private void LogToDeviceConsole(PriorityFlags priorities, string message)
        {
            Logger.consoleLog(message);
        }


        private void LogToUnityConsole(PriorityFlags priorities, string message)
        {
            // FATAL is tested before WARNING, so a message carrying both goes to LogError.
            if ((priorities & PriorityFlags.FATAL) == PriorityFlags.FATAL)
            {
                UnityEngine.Debug.LogError(message);
            }
            else if ((priorities & PriorityFlags.WARNING) == PriorityFlags.WARNING)
            {
                UnityEngine.Debug.LogWarning(message);
            }
            else
            {
                UnityEngine.Debug.Log(message);
            }
        }

        /// <summary>
        /// Simple stack implementation of suppressing logging statements.
        /// </summary>
        public static void PushLoggingSupression()
        {
            // Logging resumes only once every Push has been matched by a Pop. Reading Instance
            // here creates the logger if none exists.
            Instance.m_suppressLogging++;
            Instance.m_suppressLogging.Clamp(0, Int32.MaxValue);
        }

        /// <summary>
        /// Simple stack implementation for enabling logging. Loggin defaults to being enabled.
        /// </summary>
        public static void PopLoggingSupression()
        {
            Instance.m_suppressLogging--;
            Instance.m_suppressLogging.Clamp(0, Int32.MaxValue);
        }

        /// <summary>
        /// Configures the logging types.
        /// </summary>
        /// <param name="typeField">Type field.</param>
        private void ParseTypesToLog(string typeField)
        {
            // Entry form is "Type:Flags". Anything after a second colon is ignored.
            if (string.IsNullOrEmpty(typeField) || typeField.Trim().Length == 0)
            {
                return;
            }


            string[] typeSplit = typeField.Split(':');
            string type = typeSplit[0].Trim();
            PriorityFlags flags = PriorityFlags.ALL;

            if (typeSplit.Length > 1)
            {
                try
                {
                    // Names are case-sensitive and may be comma-separated. A missing or unparsable
                    // part leaves ALL.
                    flags = (PriorityFlags) Enum.Parse(typeof (PriorityFlags), typeSplit[1]);
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogWarning(e + " parsing " + typeSplit[1] + " for type " + type + " defaulting to ALL");
                }
            }

            MapTypeAndFlags(type, flags);
        }

        /// <summary>
        /// Maps the type and flags to a specific Type in the LaunchPad.Logger.
        /// </summary>
        /// <param name="typeName">Type name.</param>
        /// <param name="flags">Flags.</param>
        private void MapTypeAndFlags(string typeName, PriorityFlags flags)
        {
            string internalTypeName = typeName;
            bool notFlag = false;
            // A leading "!" puts the type into the exclude map. For ALL and NONE it has no effect.
            if (typeName.StartsWith("!"))
            {
                notFlag = true;
                internalTypeName = typeName.Substring(1);
            }

            

            // The ALL, NONE and NULL keywords match in any case. They take precedence over a type
            // with the same name.
            if (internalTypeName.Equals("ALL", StringComparison.OrdinalIgnoreCase))
            {
                this.m_logAllTypes = true;
                this.m_logAllTypesPriorites = flags;
            }
            else if (internalTypeName.Equals("NONE", StringComparison.OrdinalIgnoreCase))
            {
                this.m_excludeAllTypes = true;
            }
            else if (internalTypeName.Equals("NULL", StringComparison.OrdinalIgnoreCase))
            {
                this.m_nullPriorityFlags = flags;
                if (notFlag)
                {
                    this.m_excludeNullObjects = true;
                }
                else
                {
                    this.m_excludeNullObjects = false;
                }
            }
            else
            {
                // Needs a namespace-qualified name, and assembly-qualified outside this assembly
                // and mscorlib. Names that do not resolve are skipped without a warning.
                System.Type foundType = System.Type.GetType(internalTypeName);
                if (foundType != null)
                {
                    if (notFlag)
                    {                        
                        // A later entry for the same type overwrites the earlier flags.
                        m_typesNotToLogMap[foundType] = flags;
                    }
                    else
                    {                        
                        m_typesToLogMap[foundType] = flags;
                    }
                }
            }
        }

        //This cannot be conditional, since we need to take a delegate, even if its a no-op
        public void LoggerDelegate(object sourceObject, string message, LogType logType)
        {
            // Error, Exception and Assert all become FATAL. Other LogType values are dropped. The
            // LogDebug call survives because this file defines DO_DEBUG.
            switch (logType)
            {
                case LogType.Error:
                case LogType.Exception:
                case LogType.Assert:                
                    Logger.LogFatal(sourceObject, message);
                    break;
                case LogType.Log:
                    Logger.LogDebug(sourceObject, message);
                    break;
                case LogType.Warning:
                    Logger.LogWarning(sourceObject, message);
                    break;                
            }

        }
        
        #region ConsoleLog_Dependencies
        private static Action<Logger.PriorityFlags, string> cn;

        private static void consoleLog(string text)
        {            
            Console.WriteLine(text);
        }

        private static Logger m_instance = null;
        #endregion // ConsoleLog_Dependencies
    }
}
