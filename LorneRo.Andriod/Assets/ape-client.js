// Plain stand-in for the web client (the real front end is not part of the sources): it shows the page body
// the app generates. ApeLoad fetches /body, which the app answers from the view's web APIs, and puts it into
// the page; ApeInit then tells the page's content, through the document event "ApeInit".
(function () {
    var environment = null;

    window.ApeInitialisation = function (env) {
        environment = env;
    };

    window.ApeLoad = function (url, autoInit) {
        var request = new XMLHttpRequest();
        request.open('GET', '/body');
        request.onload = function () {
            document.body.innerHTML = request.responseText;
            if (autoInit) {
                window.ApeInit();
            }
        };
        request.send();
    };

    window.ApeInit = function () {
        document.dispatchEvent(new CustomEvent('ApeInit', { detail: environment }));
    };
})();
