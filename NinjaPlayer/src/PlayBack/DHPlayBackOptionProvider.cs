/*
 * Exported through MEF as the playback option provider for the DH device kind. It supplies the
 * record-type and stream-type choices. Both lists are built on first access, with labels looked up
 * from resources. They are then cached, and later reads return the same arrays.
 */
using NinjaPlayer.Contracts.App;
using NinjaPlayer.Contracts.PlayBack;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace NinjaPlayer.PlayBack
{
    [Export(typeof(IPlayBackOptionProvider))]
    public class DHPlayBackOptionProvider : IPlayBackOptionProvider
    {
        /// <summary>
        /// Both fields stay null until the matching property is first read.
        /// </summary>
        private IEnumerable<OptionType> _recordTypes;
        private IEnumerable<OptionType> _streamTypes;
        
        public string GUID
        {
            // Links these options to the DH device kind through the shared constant.
            get { return Constants.DH_GUID; }
        } 

        public IEnumerable<OptionType> RecordTypes
        {
            get 
            {
                // Labels are resolved once here, so later resource changes are not seen by this
                // instance.
                if (_recordTypes == null)
                    _recordTypes = new OptionType[]
                    {
                        new OptionType(){Label = ResourceLocator.FindResourceString("ID_AllTYPE"), Info = DHNetSDK.EM_RECORD_TYPE.ALL},
                        new OptionType(){Label=ResourceLocator.FindResourceString("ID_ALARMTYPE"), Info=DHNetSDK.EM_RECORD_TYPE.ALARM},
                        new OptionType(){Label=ResourceLocator.FindResourceString("ID_MOTIONTYPE"), Info=DHNetSDK.EM_RECORD_TYPE.MOTION},
                    };

                return _recordTypes; 
            }
        }

        public IEnumerable<OptionType> StreamTypes
        {
            get 
            {
                // Info carries the stream number: 1 for the main stream, 2 for the sub stream.
                if (_streamTypes == null)
                    _streamTypes = new OptionType[]
                    { 
                        new OptionType(){Label=ResourceLocator.FindResourceString("ID_MAINSTREAM"), Info=1},
                        new OptionType(){Label=ResourceLocator.FindResourceString("ID_SUBSTREAM"), Info=2},
                    };

                return _streamTypes;
            }
        }
    }
}
