/*
 * Keeps a global stack of shown pages, each a GameObject paired with a message string, and drives
 * navigation over it: ShowPage pushes, GoBack pops, and GoToWildPage replaces the whole stack with
 * one page. Each move activates the newly current page and broadcasts OnThisPageShown,
 * OnReturnToThisScreen or OnThisPageHidden to the pages involved, then calls the registered change
 * callback with the old and new page. The manager activates pages but never deactivates them, so
 * hiding is left to whatever receives OnThisPageHidden. One page can be registered as a screen
 * group, and GoBackUntilRegisteredPageGroupIsRemoved pops pages until that group is gone. All
 * state is static and shared by every caller.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace CelebrityFramework.BaseClasses
{
    public static class PageHistoryManager
    {
        /// <summary>
        /// One stack entry: the page object and the message broadcast to it when it was pushed.
        /// Being a struct, an entry is copied out of the list, so a change must be written back, as
        /// UpdateCurrentPageMessage does.
        /// </summary>
        public struct PageHistory
        {
            public GameObject PageObject;
            public string Message;
        }

        /// <summary>
        /// Multicast delegate that holds the added handlers; it is null while none are added, which
        /// is why every call site checks it first.
        /// </summary>
        private static OnPageChangeCallback _onPageChangeCallback;
        /// <summary>
        /// The navigation stack; the last element is the top, the page currently shown.
        /// </summary>
        private static List<PageHistory> _pageHistory = new List<PageHistory>();
        /// <summary>
        /// _currentPage is the page most recently shown, and _prevPage is the value _currentPage
        /// held before the last move; after GoToWildPage that previous page need not be in the
        /// history.
        /// </summary>
        private static GameObject _currentPage = null;
        private static GameObject _prevPage = null;
        /// <summary>
        /// The page set by ShowPageAsScreenGroup; it is cleared when GoBack or GoToWildPage moves
        /// away from it while it is on top.
        /// </summary>
        private static GameObject _registeredPageGroup = null;

        /// <summary>
        /// Throws ArgumentOutOfRangeException when the history is empty, as does
        /// ChangeLastPageElement.
        /// </summary>
        public static PageHistory Current
        {
            get { return _pageHistory[_pageHistory.Count - 1]; }
        }
        public static void ChangeLastPageElement(PageHistory newValue)
        {
            _pageHistory[_pageHistory.Count - 1] = newValue;
        }
        public static GameObject GetCurrentPage()
        {
            return _currentPage;
        }
        public static GameObject GetPrevPage()
        {
            return _prevPage;
        }

        /// <summary>
        /// True with exactly one entry; GoBack refuses to pop in that case, so the bottom page
        /// can't be removed by going back.
        /// </summary>
        public static bool IsOnLastPage
        {
            get { return _pageHistory.Count == 1; }
        }

        /// <summary>
        /// True when at least one page can be popped; an empty history gives false here and also
        /// false for IsOnLastPage.
        /// </summary>
        public static bool AreTherePages
        {
            get { return _pageHistory.Count > 1; }
        }

        /// <summary>
        /// True when no group is registered or the registered page is nowhere in the history;
        /// always the negation of IsRegisteredScreenGroupPresent.
        /// </summary>
        public static bool IsRegisteredPageGroupRemoved
        {
            get { return _registeredPageGroup == null || (_registeredPageGroup != null && !IsPageInHistory(_registeredPageGroup)); }
        }
        public static bool IsRegisteredScreenGroupPresent
        {
            get { return _registeredPageGroup != null && IsPageInHistory(_registeredPageGroup); }
        }

        /// <summary>
        /// Compares by reference against every entry, not just the top, so a page pushed more than
        /// once is found at any depth.
        /// </summary>
        public static bool IsPageInHistory(GameObject page)
        {
            for (int a = 0, b = _pageHistory.Count; a < b; a++)
            {
                if (_pageHistory[a].PageObject == page)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Empties the stack only; the current and previous page fields, the registered group and
        /// the callback keep their values.
        /// </summary>
        public static void ClearHistory()
        {
            _pageHistory.Clear();
        }
        public static void SetOnPageChangeCallback(OnPageChangeCallback callback)
        {
            _onPageChangeCallback += callback;
        }
        public static void UnsetOnPageChangeCallback(OnPageChangeCallback callback)
        {
            _onPageChangeCallback -= callback;
        }


        /// <summary>
        /// The group is registered before ShowPage runs, so it stays registered even when ShowPage
        /// returns early because the page is null or already on top.
        /// </summary>
        public static void ShowPageAsScreenGroup(GameObject pageToShow)
        {
            _registeredPageGroup = pageToShow;
            ShowPage(pageToShow);
        }
        /// <summary>
        /// Replaces the top entry's message only when more than one page is stacked; with one page
        /// the call does nothing. The message is stored, not broadcast, and reaches the page the
        /// next time GoBack returns to it.
        /// </summary>
        public static void UpdateCurrentPageMessage(string newMessage)
        {
            if (AreTherePages)
            {
                PageHistory temp = PageHistoryManager.Current;
                temp.Message = newMessage;
                PageHistoryManager.ChangeLastPageElement(temp);
            }
        }

        public static void ShowPage(MonoBehaviour pageToShow, string messageOfPageToShow = "", bool showSubPage = false)
        {
            ShowPage(pageToShow.gameObject, messageOfPageToShow, showSubPage);
        }
        public static void ShowPage(GameObject pageToShow, string messageOfPageToShow = "", bool showSubPage = false)
        {
            if (pageToShow == null)
            {
                Debug.Log("no pages to show");
                return;
            }

            // A sub-page may be pushed on top of itself, but a normal page that is already on top
            // is not pushed a second time.
            if (!showSubPage && _pageHistory.Count > 0)
            {
                if (_pageHistory[_pageHistory.Count - 1].PageObject == pageToShow)
                {
                    Debug.Log("Page already shown");
                    return;
                }
            }


            // The outgoing top is read before the push, because afterwards the last entry is the
            // new page.
            GameObject prevPage = null;
            string prevMessage = null;
            if (_pageHistory.Count > 0)
            {
                prevPage = _pageHistory[_pageHistory.Count - 1].PageObject;
                prevMessage = _pageHistory[_pageHistory.Count - 1].Message;
            }

            PageHistory page;
            page.PageObject = pageToShow;
            page.Message = messageOfPageToShow;
            _pageHistory.Add(page);

            _prevPage = _currentPage;
            _currentPage = pageToShow;
            _currentPage.SetActive(true);

            // The new page hears it is shown before the old one hears it is hidden; a sub-page
            // push sends no hidden message, so the page below is not notified.
            BroadcastTo(_currentPage, messageOfPageToShow, "OnThisPageShown");

            if (prevPage != null && !showSubPage)
            {
                BroadcastTo(prevPage, prevMessage, "OnThisPageHidden");
            }

            // Receives the outgoing top, which is null for the first page pushed, and the new
            // page.
            if (_onPageChangeCallback != null)
            {
                _onPageChangeCallback(prevPage, _currentPage);
            }
        }

        /// <summary>
        /// Pops the top page and makes the one below it current. Example: history [A, B, C] becomes
        /// [A, B]; B is activated and gets OnThisPageShown and OnReturnToThisScreen with its stored
        /// message, then C gets OnThisPageHidden with its own message, then the callback gets (C,
        /// B).
        /// </summary>
        public static void GoBack()
        {
            // Neither an empty history nor a single page is popped; both cases only log a warning.
            if (_pageHistory.Count < 1)
            {
                Debug.LogWarning("NGUIScreen only 1 screen?");
                return;
            }
            if (IsOnLastPage)
            {
                Debug.LogWarning("NGUIScreen removing last screen?");
                return;
            }

            GameObject prevPage = _pageHistory[_pageHistory.Count - 1].PageObject;
            string prevMessage = _pageHistory[_pageHistory.Count - 1].Message;
            _pageHistory.RemoveAt(_pageHistory.Count - 1);
            // Here _prevPage becomes the popped page, not the earlier value of _currentPage as in
            // ShowPage.
            _prevPage = prevPage;

            if (_pageHistory.Count == 0)
            {
                _currentPage = null;
                Debug.LogWarning("NGUIScreen removed last screen?");
            }
            else
            {
                _currentPage = _pageHistory[_pageHistory.Count - 1].PageObject;
                string newMessage = _pageHistory[_pageHistory.Count - 1].Message;

                _currentPage.SetActive(true);

                BroadcastTo(_currentPage, newMessage, "OnThisPageShown");
                BroadcastTo(_currentPage, newMessage, "OnReturnToThisScreen");
            }

            // Leaving the registered group unregisters it, so IsRegisteredPageGroupRemoved turns
            // true.
            if (prevPage == _registeredPageGroup)
            {
                _registeredPageGroup = null;
            }

            BroadcastTo(prevPage, prevMessage, "OnThisPageHidden");

            if (_onPageChangeCallback != null)
            {
                _onPageChangeCallback(prevPage, _currentPage);
            }
        }
        /// <summary>
        /// Replaces the whole history with newPageToShow as its only entry, with an empty message.
        /// The history must not be empty, since its top is read first; if newPageToShow is already
        /// on top nothing changes.
        /// </summary>
        public static void GoToWildPage(GameObject newPageToShow)
        {
            GameObject prevPage = _pageHistory[_pageHistory.Count - 1].PageObject;
            string prevMessage = _pageHistory[_pageHistory.Count - 1].Message;

            if (newPageToShow == prevPage)
            {
                return;
            }

            ClearHistory();
            PageHistory page;
            page.PageObject = newPageToShow;
            page.Message = string.Empty;
            _pageHistory.Add(page);


            _prevPage = _currentPage;
            _currentPage = newPageToShow;
            // The new entry's message is string.Empty, so both broadcasts carry an empty string.
            string origMessage = _pageHistory[0].Message;
            _currentPage.SetActive(true);
            BroadcastTo(_currentPage, origMessage, "OnThisPageShown");
            BroadcastTo(_currentPage, origMessage, "OnReturnToThisScreen");

            // Only the outgoing top is checked; a group registered deeper in the cleared history
            // stays set but counts as removed, since it is no longer in the history.
            if (prevPage == _registeredPageGroup)
            {
                _registeredPageGroup = null;
            }

            BroadcastTo(prevPage, prevMessage, "OnThisPageHidden");

            if (_onPageChangeCallback != null)
            {
                _onPageChangeCallback(prevPage, _currentPage);
            }
        }

        /// <summary>
        /// Example: history [A, G, B, C] with G registered pops C, B and G and stops at [A]. If G
        /// is the bottom entry, the loop stops once one page is left and G stays registered.
        /// </summary>
        public static void GoBackUntilRegisteredPageGroupIsRemoved()
        {
            while (!IsRegisteredPageGroupRemoved && AreTherePages)
            {
                GoBack();
            }
        }

        /// <summary>
        /// BroadcastMessage reaches every component on obj and on its children; DontRequireReceiver
        /// lets objects without the named method pass without an error.
        /// </summary>
        private static void BroadcastTo(GameObject obj, string msg, string methodName)
        {
            obj.BroadcastMessage(methodName, msg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
