/*
 * Builds a table of interface strings in Start. A LANGUAGE of 0 becomes 1. A new Lang then gets a
 * 20×50×50 string array w, indexed by language, group and entry, and the Russian (1) and English
 * (2) texts are written into it. Most group and entry numbers hold the same text in both
 * languages. Any index not written here stays null.
 */
using UnityEngine;

public class lng : MonoBehaviour {
	/// <summary>
	/// Holds the string table created in Start.
	/// </summary>
	public Lang L; 
	public int lngN;
    void Start()
    {
		// Only 0 is replaced. Any other value is kept, and the table has language slots 0 to 19.
		if (Global.LANGUAGE == 0) Global.LANGUAGE = 1;

		
		L = new Lang ();
		//1 - Русский, 2 - Английский
		L.w = new string[20,50,50]; 
		// Entry 0 of group 0 holds the code for the Russian block.
		L.w [1, 0, 0] = "ru";

		//---------------------------
		L.w [1, 1, 0] = "Ты умер";
		// Group 1 is the end-of-game screen. Entries 0 and 1 are the death title and text, entry 4
		// is the survival title, and entries 2 and 3 are button captions.
		L.w [1, 1, 4] = "Поздравляю! Ты выжил!";
		L.w [1, 1, 1] = "Ты не смог выжить в Сибири. Суровые условия оказались сильнее тебя!";
		L.w [1, 1, 2] = "Повторить";
		L.w [1, 1, 3] = "Новая игра";

		//---------------------------
		L.w [1, 10, 0] = "Становится холодно.";
		// Group 10 holds in-game messages 0 to 23, dialog captions 24 to 27 and shop texts 30 to
		// 37. Several entries are pieces of one sentence joined around a number. Entries 10 and 11
		// surround a shot distance; 12, 13 and 14 surround distance and meat; 15 and 16 surround
		// an ammo count.
		L.w [1, 10, 1] = "Мне холодно. Пора бы найти дом, чтобы согреться.";
		L.w [1, 10, 2] = "Я замерзаю! Нужно срочно зайти в дом.";
		L.w [1, 10, 3] = "Кончились припасы. Хорошо бы раздобыть что-нибудь съедобное.";
		L.w [1, 10, 4] = "Кушать совсем нечего. Может наловить рыбки?";
		L.w [1, 10, 5] = "Я давно ничего не ел. Мои силы заканчиваются.";
		L.w [1, 10, 6] = "Вертолет будет ждать тебя там, где указано на карте.";
		L.w [1, 10, 7] = "Патроны закончились. Похоже придется ловить рыбу.";
		L.w [1, 10, 8] = "Не могу взять больше свежего мяса.";
		L.w [1, 10, 9] = "Не могу взять больше дерева.";
		L.w [1, 10, 10] = "Отличный выстрел! Расстояние ";
		L.w [1, 10, 11] = " м. Запасы свежего мяса пополнились! ";
		L.w [1, 10, 12] = "Поздравляю ты прошел ";
		L.w [1, 10, 13] = "км. пути. Добыто ";
		L.w [1, 10, 14] = "кг. мяса";
		L.w [1, 10, 15] = "Сибиряки предлагают тебе обменять половину мяса на ";
		L.w [1, 10, 16] = " патронов?";
		L.w [1, 10, 17] = "Чтобы открыть дверь, нажми на нее.";
		L.w [1, 10, 18] = "Я чувствую дым, дом где-то рядом! Сверься с картой.";
		L.w [1, 10, 19] = "Это вертолет! Я слышу его совсем близко! ";
		L.w [1, 10, 20] = "Поздравляю! Ты прошел ";
		L.w [1, 10, 21] = " км. пути за  ";
		L.w [1, 10, 22] = " Теперь тебе доступны новые локации!  ";
		L.w [1, 10, 23] = "Недостаточно дерева для строительства!";
		
		L.w [1, 10, 24] = "Согласиться";
		L.w [1, 10, 25] = "Отмена";
		L.w [1, 10, 26] = "дней";
		L.w [1, 10, 27] = "часов";
		
		//Магазин
		L.w [1, 10, 30] = "Магазин";
		// Shop entries 31 to 36 carry their price inside the text, so a price change means editing
		// both language blocks.
		L.w [1, 10, 31] = "Дополнительная винтовка - 1$";
		L.w [1, 10, 32] = "Отключить рекламу на 3 месяца - 1$";
		L.w [1, 10, 33] = "Открыть все уровни - 1$";
		L.w [1, 10, 34] = "Отключить рекламу на 1 год - 3$";
		L.w [1, 10, 35] = "Бесконечные патроны - 1$";
		L.w [1, 10, 36] = "Бесконечные наживки - 1$";
		L.w [1, 10, 37] = "Закрыть";


		//---------------------------
		L.w [1, 11, 0] = "Выбери место";
		// Location names 1 to 6 follow the order of the level cases in levels.LoadLevel, whose
		// case comments name the same places.
		L.w [1, 11, 1] = "кабаний перевал";
		L.w [1, 11, 2] = "заячья тропа";
		L.w [1, 11, 3] = "лисья нора";
		L.w [1, 11, 4] = "волчье логово";
		L.w [1, 11, 5] = "оленье озеро";
		L.w [1, 11, 6] = "медвежья берлога";
		L.w [1, 11, 7] = "Продолжительность, дней:";
		L.w [1, 11, 8] = "Назад";



		//---------------------------
		L.w [1, 21, 17] = "Готово";

		//---------------------------
		L.w [1, 32, 0] = "Играть";
		// Group 32 is the main menu, group 38 the settings panel, group 48 the rating panel and
		// group 49 the purchase dialogs.
		L.w [1, 32, 1] = "Новая игра";
		L.w [1, 32, 2] = "Рейтинг";
		L.w [1, 32, 3] = "Настройки";
		L.w [1, 32, 4] = "Магазин";
		L.w [1, 32, 5] = "Выход";

		//---------------------------
		L.w [1, 38, 0] = "Настройки";
		L.w [1, 38, 1] = "Графика";
		L.w [1, 38, 2] = "Сложность";
		L.w [1, 38, 3] = "Звук";
		L.w [1, 38, 4] = "Язык";
		L.w [1, 38, 5] = "Подсказки";
		L.w [1, 38, 6] = "Реклама";
		L.w [1, 38, 7] = "Закрыть";
		L.w [1, 38, 8] = "Применить";

		//---------------------------
		L.w [1, 48, 0] = "Отправить"; //кнопка отправить очки в рейтинг
		L.w [1, 48, 1] = "Закрыть"; //закрыть панель рейтинга
		L.w [1, 48, 8] = "Повторить"; //авторизоваться снова
		
		
		//---------------------------
		L.w [1, 49, 0] = "Отмена";
		// Group 49 uses sparse entries 0, 27, 29, 34 and 35. Entry 35 ends with a space, so the
		// bought item can follow it.
		L.w [1, 49, 27] = "Отключить рекламу на 3 месяца";
		L.w [1, 49, 29] = "Отключить рекламу на 1 год";
		L.w [1, 49, 34] = "Спасибо за покупку!";
		L.w [1, 49, 35] = "Вы купили: ";
		

		//---------------------------
		L.w [2, 1, 0] = "You're dead";
		// The English block repeats the Russian indices. A text added to one language needs the
		// same slot in the other, or a lookup there returns null.
		L.w [2, 1, 1] = "You failed to survive in Siberia. The harsh conditions turned to be stronger than you.";
		L.w [2, 1, 4] = "Congratulations! You survived!";
		L.w [2, 1, 2] = "Repeat";
		L.w [2, 1, 3] = "New game";
		
		//------------
		L.w [2, 10, 0] = "It's getting cold.";
		L.w [2, 10, 1] = "I am cold. It's time to find a house to keep warm.";
		L.w [2, 10, 2] = "I'm freezing! Need to rush into the house.";
		L.w [2, 10, 3] = "Ran out of supplies. It would be great to find something to eat.";
		L.w [2, 10, 4] = "There is absolutely nothing to eat. Try catching some fish.";
		L.w [2, 10, 5] = "I haven't eaten anything for a long time. I am running out of energy.";
		L.w [2, 10, 6] = "The helicopter will be waiting for you at the spot indicated on the map.";
		L.w [2, 10, 7] = "Run out of ammo. Looks like you’ll have to catch a fish.";
		L.w [2, 10, 8] = "Can’t take any more fresh meat.";
		L.w [2, 10, 9] = "Can’t take any more wood.";
		L.w [2, 10, 10] = "Nice shot! Distance ";
		L.w [2, 10, 11] = "The stock of fresh meat was replenished!";
		L.w [2, 10, 12] = "Congratulations! You have passed";
		L.w [2, 10, 13] = "miles. You managed to get ";
		L.w [2, 10, 14] = "lbs of meat.";
		L.w [2, 10, 15] = "Chukchi offer you to exchange half of the meat on ";
		L.w [2, 10, 16] = "rounds of ammo.";
		L.w [2, 10, 17] = "Click on the door to open it.";
		L.w [2, 10, 18] = "I smell smoke, the house is somewhere near! Check the map!.";
		L.w [2, 10, 19] = "It’s the helicopter! I can hear it very close!";
		L.w [2, 10, 20] = "Congratulations! You passed";
		L.w [2, 10, 21] = " miles for  ";
		L.w [2, 10, 22] = "Now you have new locations unlocked! ";
		L.w [2, 10, 23] = "Not enough wood for construction!";
		
		L.w [2, 10, 24] = "Accept";
		L.w [2, 10, 25] = "Cancel";
		L.w [2, 10, 26] = "days";
		L.w [2, 10, 27] = "hours";
		
		//Магазин
		L.w [2, 10, 30] = "Shop";
		L.w [2, 10, 31] = "Additional rifle - $1";
		L.w [2, 10, 32] = "Disable ads for 3 months - $1";
		L.w [2, 10, 33] = "Unlock all levels - $1";
		L.w [2, 10, 34] = "Disable ads for 1 year - $3";
		L.w [2, 10, 35] = "Infinite ammo - $1";
		L.w [2, 10, 36] = "Infinite bait - $1";
		L.w [2, 10, 37] = "Close";


		//------------
		L.w [2, 11, 0] = "Choose location";
		L.w [2, 11, 1] = "Boar Pass";
		L.w [2, 11, 2] = "Rabbit Trail";
		L.w [2, 11, 3] = "Foxhole";
		L.w [2, 11, 4] = "Wolf's Lair";
		L.w [2, 11, 5] = "Reindeer Lake";
		L.w [2, 11, 6] = "Bears Lair";
		
		L.w [2, 11, 7] = "Duration, in days:";
		L.w [2, 11, 8] = "Back";

		//------------
		L.w [2, 21, 17] = "Ok";

		//------------
		L.w [2, 32, 0] = "Play";
		L.w [2, 32, 1] = "New game";
		L.w [2, 32, 2] = "Rating";
		L.w [2, 32, 3] = "Settings";
		L.w [2, 32, 4] = "Shop";
		L.w [2, 32, 5] = "Exit";
		
		//------------
		L.w [2, 38, 0] = "Settings";
		L.w [2, 38, 1] = "Graphics level";
		L.w [2, 38, 2] = "Difficult level";
		L.w [2, 38, 3] = "Sound";
		L.w [2, 38, 4] = "Ru/En";
		L.w [2, 38, 5] = "Tips";
		L.w [2, 38, 6] = "Advertise";
		L.w [2, 38, 7] = "Close";
		L.w [2, 38, 8] = "Apply";

		// The names of the two languages are written only in the English block, at group 38
		// entries 12 and 13; the Russian block leaves those slots null.
		L.w [2, 38, 12] = "Русский";
		L.w [2, 38, 13] = "English";
		
		
		//------------
		L.w [2, 48, 0] = "Send"; //кнопка отправить очки в рейтинг
		L.w [2, 48, 1] = "Close"; //закрыть панель рейтинга
		L.w [2, 48, 8] = "Try again"; //авторизоваться снова
		
		//------------
		L.w [2, 49, 0] = "Cancel";
		L.w [2, 49, 27] = "Disable ads for 3 months";
		L.w [2, 49, 29] = "Disable ads for 1 year";
		L.w [2, 49, 34] = "Thank you for your purchase!";
		L.w [2, 49, 35] = "You bought: ";
		
		
		

		
		
		
	}
}
