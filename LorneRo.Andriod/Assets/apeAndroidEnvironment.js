// Plain stand-in for the page environment script (the real one is not part of the sources): the page's side
// of the bridge to the app. A fetch goes out as the console message "ApeFetchServer[<id>]:<request json>",
// which ApeWebChromeClient answers by calling postFetchResponse(<response json>); a host notification goes
// out as "ApeHostNotification:<{type, ...} json>".
(function () {
    var nextFetchId = 1;
    var pending = {};

    window.ApeAndroidEnvironment = {
        // resolves with the app's WebApiResponse ({fetchId, status, result, binaryResult, responseCode, mimeType}),
        // rejects with its rejectMessage
        fetch: function (url, options) {
            options = options || {};
            var method = (options.method || 'GET').toLowerCase();
            var request = {
                fetchId: nextFetchId++,
                url: new URL(url, document.baseURI).href,
                options: {
                    method: method.charAt(0).toUpperCase() + method.slice(1),
                    headers: options.headers || {},
                    body: options.body
                }
            };
            return new Promise(function (resolve, reject) {
                pending[request.fetchId] = { resolve: resolve, reject: reject };
                console.log('ApeFetchServer[' + request.fetchId + ']:' + JSON.stringify(request));
            });
        },

        postFetchResponse: function (response) {
            var request = pending[response.fetchId];
            if (!request) {
                return;
            }
            delete pending[response.fetchId];
            if (response.status === 'Resolve') {
                request.resolve(response);
            } else {
                request.reject(new Error(response.rejectMessage));
            }
        },

        // a transaction the app saved, handed on to the page as the document event "ApeTransaction"
        postTransaction: function (transaction) {
            document.dispatchEvent(new CustomEvent('ApeTransaction', { detail: transaction }));
        },

        notifyHost: function (type, data) {
            console.log('ApeHostNotification:' + JSON.stringify(Object.assign({ type: type }, data)));
        }
    };
})();
