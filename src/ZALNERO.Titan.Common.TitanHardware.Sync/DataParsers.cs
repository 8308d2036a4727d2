/*
 * Builds a lookup of measurement data parsers keyed by each parser's Id and exposes it through the
 * get-only GetList property.
 */
using System.Collections.Generic;
using ZALNERO.Titan.Common.TitanHardware.TEOAE;
using ZALNERO.Titan.Common.TitanHardware.OAE;
using ZALNERO.Titan.Common.TitanHardware.ABRIS;
using ZALNERO.Titan.Common.TitanHardware.Impedance;
using ZALNERO.Common.CommonTools.CollectionTools;

namespace ZALNERO.Titan.Common.TitanHardware.Sync {
	public class DataParsers {
		public DataParsers() {
			GetList = new SimpleDictionary<int, IDataParser>(
				new IDataParser[] {
					new TeoaeParser(),
					new DpGramParser(),
					new DpIoParser(),
					new AbrisParser(),
					new TympParser(),
					new ReflexGrowthParser(),
					new ReflexDecayParser(),
					new ReflexLatencyParser(),
					new EtfPerforatedParser(),
					new EtfPatulousParser(),
					new EtfNonPerforatedParser1(),
					new EtfNonPerforatedParser2(),
					new EtfNonPerforatedParser3()
				},
				parser => parser.Id
			) {
				// Sets how SimpleDictionary treats an id with no parser: the id is not added, and
				// UnsupportedParser creates its default value.
				AddIfMissing = false,
				DefaultValueCreator = () => (new UnsupportedParser())
			};
		}

		public IDictionary<int, IDataParser> GetList { get; }
	}
}
