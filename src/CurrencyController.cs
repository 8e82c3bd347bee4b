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
			availabeCoins-=(int)price;
			return true;
		}
		else
		{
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
		int jewel=coins/3;//suppose
		return jewel;
	}
	int ConvertJewelsToCoins(int jewels)
	{
		int coins=jewels*3;//suppose
		return coins;
	}
}
