/*
 * Debits a price from the held coins or gems and reports success. A coin price that exceeds the
 * coin balance is converted to gems and charged there instead.
 */
using UnityEngine;

public class CurrencyController 
{
	int availabeCoins;
	int availabeJewels;
	bool DebitCurrency(int price,BaseItem.BaseData.CurrencyType currencyType)
	{
		switch(currencyType)
		{
		case BaseItem.BaseData.CurrencyType.Coins:
		{
			return DebitCoins(price);
		}
		case BaseItem.BaseData.CurrencyType.Gems:
		{
			return DebitGems(price);
		}
		}
		return false;

	}
	bool DebitCoins(int price)
	{
		if(price<=availabeCoins)
		{
			availabeCoins-=price;
			return true;
		}
		else
		{
			// This uses integer division, so 10 coins become 3 gems and anything under 3 coins
			// costs 0 gems.
			price=ConvertCoinsToJewels(price);
			return DebitGems(price);
		}
	}
	bool DebitGems(int price)
	{
		if(price<=availabeJewels)
		{
			availabeJewels-=price;
			return true;
		}
		else
		{
			return false;
		}
	}
	int ConvertCoinsToJewels(int coins)
	{
		return coins/3;//suppose
	}
	int ConvertJewelsToCoins(int jewels)
	{
		return jewels*3;//suppose
	}
}
