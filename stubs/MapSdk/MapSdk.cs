// Stand-in for the map SDK that Module1 is joined to (no registry serves it): the enums that its unit and
// type mapping switches on, a line width, and a catalog of the tables opened from .TAB files.
using System.Collections.Generic;
using System.IO;

namespace MapInfo.Data
{
	public enum MIDbType
	{
		CHAR,
		SMALLINT,
		INTEGER,
		DECIMAL,
		FLOAT,
		SMALLFLOAT,
		LOGICAL,
		VARCHAR,
		VARBINARY,
		DATETIME,
		GUID,
		OBJECT,
		SERIAL,
		GEOMETRY,
		NONE,
		BINARY,
		NUMERIC,
	}

	public sealed class Table
	{
		internal Table(string alias, string tabFile)
		{
			Alias = alias;
			TabFile = tabFile;
		}

		public string Alias { get; }

		public string TabFile { get; }
	}

	public static class Catalog
	{
		private static readonly List<Table> open = new List<Table>();

		public static Table OpenTable(string tabFile)
		{
			if (!File.Exists(tabFile))
			{
				throw new FileNotFoundException("No such table file.", tabFile);
			}
			Table table = new Table(Path.GetFileNameWithoutExtension(tabFile), tabFile);
			lock (open)
			{
				open.Add(table);
			}
			return table;
		}

		public static Table[] Tables
		{
			get
			{
				lock (open)
				{
					return open.ToArray();
				}
			}
		}

		public static void CloseTable(Table table)
		{
			lock (open)
			{
				open.Remove(table);
			}
		}
	}
}

namespace MapInfo.Geometry
{
	public enum DistanceUnit
	{
		Mile,
		Kilometer,
		Inch,
		Foot,
		Yard,
		Millimeter,
		Centimeter,
		Meter,
		SurveyFoot,
		NauticalMile,
		Degree,
		Link,
		Chain,
		Rod,
	}

	public enum GeometryType
	{
		Collection,
		CubicSpline,
		Ellipse,
		Line,
		LineString,
		MultiPoint,
		MultiPolygon,
		Point,
		Polygon,
		Region,
		Text,
		Arc,
		Curve,
		Rectangle,
		RoundedRectangle,
	}

	public sealed class LineWidth
	{
		public LineWidth(double width)
		{
			Width = width;
		}

		public double Width { get; }
	}
}
