/*
 * Checks Module1's enum mappings: every MXT distance unit survives a trip to DistanceUnit and
 * back, and every MIDbType and GeometryType maps to the MXT member with a prefixed name. The value
 * 99, outside each enum, falls back to Meter, miUNITMETER, MXT_CHAR and GeometryTypeCubicSpline.
 */
using System;
using MapInfo.Data;
using MapInfo.Geometry;
using Xunit;

public class MappingTests
{
	[Fact]
	public void DistanceUnitsRoundTripAndUnlistedValuesFallBack()
	{
		foreach (MXT.eDistanceUnit unit in Enum.GetValues<MXT.eDistanceUnit>())
		{
			Assert.Equal(unit, Module1.GetmxtDistanceUnit(Module1.GetDistanceUnit(unit)));
		}
		// Fourteen members plus the round trip show that GetDistanceUnit pairs the units one to
		// one.
		Assert.Equal(14, Enum.GetValues<MXT.eDistanceUnit>().Length);
		Assert.Equal(DistanceUnit.Meter, Module1.GetDistanceUnit((MXT.eDistanceUnit)99));
		Assert.Equal(MXT.eDistanceUnit.miUNITMETER, Module1.GetmxtDistanceUnit((DistanceUnit)99));
	}

	[Fact]
	public void DataAndGeometryTypesMapByNameAndUnlistedValuesFallBack()
	{
		foreach (MIDbType type in Enum.GetValues<MIDbType>())
		{
			Assert.Equal("MXT_" + type, Module1.GetmxtDataType(type).ToString());
		}
		foreach (GeometryType type in Enum.GetValues<GeometryType>())
		{
			Assert.Equal("GeometryType" + type, Module1.GetmxtGeometryType(type).ToString());
		}
		Assert.Equal(MXT.eDataType.MXT_CHAR, Module1.GetmxtDataType((MIDbType)99));
		Assert.Equal(MXT.eGeometryType.GeometryTypeCubicSpline, Module1.GetmxtGeometryType((GeometryType)99));
	}
}
