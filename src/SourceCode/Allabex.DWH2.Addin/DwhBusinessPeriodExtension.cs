/*
 * Registered as a business-period extension, it forwards a business-period change to every data
 * source the platform add-in manager returns for this assembly, then reports success.
 */
using System;

using Mono.Addins;

using Allabex.Core;
using Allabex.Core.Addins;
using Allabex.Core.Addins.Extensions;
using Allabex.Core.Collections;
using Allabex.Meta.DomainModels;
using Allabex.Meta.DomainModels.Extensions;

namespace Allabex.DWH2.Addin
{
	[Extension(typeof(IBusinessPeriodExtension))]
	public class DwhBusinessPeriodExtension : MetaBusinessPeriodExtension
	{
		public override bool ChangeBusinessPeriod(DateTime beginDate, DateTime endDate, DateTime currentDate,
			bool? isChangeDate, Int32 selectedPeriod, SerializableDictionary<int, string> selectList,
			SerializableDictionary<int, string> selectListOrder)
		{
			// Each data source receives the same arguments unchanged. With no data sources the
			// loop does nothing and the method still returns true.
			foreach (var dataSource in PlatformAddinManager.GetDataSourcesForAssembly(GetType().Assembly))
				BusinessPeriodModel.ChangeBusinessPeriod(dataSource, beginDate, endDate, currentDate, isChangeDate, selectedPeriod,
					selectList, selectListOrder);

			return true;
		}

	}
}
