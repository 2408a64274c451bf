/*
 * Holds the current DoipTable, notifies on property changes and exposes the cooling, heating, lamp
 * and curve type services. It fills an AlbeNorInterface, and its Add methods take a serial brand
 * and type plus a device or an output and prefix, returning lists of audio zones, audio sources or
 * other devices. It also lists the zones linkable to a zone and finds a zone's serial device.
 */
using System.Collections;
using System.Collections.Generic;
using be.cyladex.nbtfile.doip;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using System.ComponentModel;
using be.cyladex.nbtfile.doip.interfaces.audio;

namespace be.cyladex.nbtfile.interfaces
{
	public interface IDoipTableManager : INotifyPropertyChanged
	{
		DoipTable DoipTable { get; set; }

		ICoolingSystemTypeService CoolingSystemTypeService { get; }

		IHeatingSystemTypeService HeatingSystemTypeService { get; }

		ILampTypeService LampTypeService { get; }

		ICurveTypeService CurveTypeService { get; }

		void FillAlbeNorInterface(AlbeNorInterface audioInterface);

		IList<TTAudioZone> GetLinkableZones(TTAudioZone audioZone);

		IList<TTAudioZone> AddAudioZones(AlbeNorInterface audioInterface, SerialBrand serialBrand, SerialTypeAV serialType, TTSerialDevice serialDevice);

		IList<TTAudioSource> AddAudioSources(AlbeNorInterface audioInterface, SerialBrand serialBrand, SerialTypeAV serialType, SerialOutput serialOutput, string outputPrefix);

		TTSerialDevice GetSerialDeviceForAudioZone(TTAudioZone audioZone);

		IList<TTOtherDevice> AddOtherDevices(InputInterface inputInterface, SerialBrand serialBrand, SerialTypeAV serialType, SerialOutput serialOutput, string prefix);
	}
}
